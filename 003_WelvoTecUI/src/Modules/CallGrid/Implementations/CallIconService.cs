/*
 * Supplies the tree list icons for grid rows. Call icons come from running a fresh
 * CallIconCallInfoVisitor over the call, exception icons come from a throw count, and type icons
 * come from the type's kind and visibility. GetExceptionIcons and GetTypeIcons are iterators, so
 * their work runs only when the result is enumerated. The null check in GetTypeIcons therefore
 * fires at enumeration, not when the method is called.
 */
using System.Reflection;
using System.Windows;

using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Views;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal class CallIconService : ICallIconService
{
    public IEnumerable<ITreeListIcon> GetCallIcons(CallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        // A new visitor for each call keeps icons from earlier calls out of the result.
        CallIconCallInfoVisitor callIconVisitor = new();
        callInfo.Accept(callIconVisitor);

        return callIconVisitor.Icons;
    }

    public IEnumerable<ITreeListIcon> GetExceptionIcons(double exceptionThrowCount)
    {
        // A count of zero or less yields no icon. A fractional count is rounded up and shown with
        // group separators, so 1234.5 becomes 1,235 in en-US.
        if (exceptionThrowCount > 0)
        {
            yield return new TreeListIcon(CallResourceKeys.ExceptionIcon, string.Format(Strings.XExceptionsThrownDescription, Math.Ceiling(exceptionThrowCount).ToString("N0")));
        }
    }

    public IEnumerable<ITreeListIcon> GetTypeIcons(ProfiledType type)
    {
        ArgumentNullException.ThrowIfNull(type);

        AccessResourceKeys accessKeys;
        string semanticsName;
        // Enum is tested before value type, because enums are value types too. Interfaces are
        // recognised by the class semantics bits of the type definition.
        if (type.IsEnum)
        {
            accessKeys = TypeResourceKeys.Enum;
            semanticsName = Strings.Enum;
        }
        else if ((type.TypeDefinition.Attributes & TypeAttributes.ClassSemanticsMask) == TypeAttributes.Interface)
        {
            accessKeys = TypeResourceKeys.Interface;
            semanticsName = Strings.Interface;
        }
        else if (type.IsValueType)
        {
            accessKeys = TypeResourceKeys.Struct;
            semanticsName = Strings.Struct;
        }
        else
        {
            accessKeys = TypeResourceKeys.Class;
            semanticsName = Strings.Class;
        }

        ResourceKey imageSource;
        string accessName;
        // Masking with VisibilityMask keeps the low visibility bits, the values matched by the
        // cases below.
        switch (type.TypeDefinition.Attributes & TypeAttributes.VisibilityMask)
        {
            case TypeAttributes.NestedPrivate:
                imageSource = accessKeys.PrivateIcon;
                accessName = Strings.PrivateAccess;
                break;

            case TypeAttributes.NestedFamily:
                imageSource = accessKeys.ProtectedIcon;
                accessName = Strings.ProtectedAccess;
                break;

            case TypeAttributes.NestedFamORAssem:
                imageSource = accessKeys.ProtectedIcon;
                accessName = Strings.ProtectedInternalAccess;
                break;

            case TypeAttributes.NestedFamANDAssem:
                imageSource = accessKeys.ProtectedIcon;
                accessName = Strings.PrivateProtectedAccess;
                break;

            case TypeAttributes.NestedAssembly:
            // NotPublic is zero: a top-level type that is not public, shown as internal.
            case TypeAttributes.NotPublic:
                imageSource = accessKeys.InternalIcon;
                accessName = Strings.InternalAccess;
                break;

            // Public and NestedPublic both land here.
            default:
                imageSource = accessKeys.PublicIcon;
                accessName = Strings.PublicAccess;
                break;
        }

        string description = string.Format(Strings.TypeAccessAndSemantics, accessName, semanticsName);
        // Unlike a method, a type always yields exactly one icon.
        yield return new TreeListIcon(imageSource, description);
    }
}
