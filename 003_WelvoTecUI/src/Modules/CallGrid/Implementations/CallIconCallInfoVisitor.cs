/*
 * Collects the tree list icons that describe one call. The call dispatches to the Visit method for
 * its kind, and that method appends icons, each pairing a resource key with a description, to
 * Icons. Root calls add no icon, and the other non-method kinds add one icon each. A method call
 * adds one icon per semantics entry, such as a property or event accessor, or one plain method
 * icon when it has none. In every case the image is chosen by member access.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;

using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Metadata;
using static WelvoTec.Shared.Exceptions;
using WelvoTec.UI.Modules.CallGrid.Views;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal class CallIconCallInfoVisitor : ICallInfoVisitor
{
    /// <summary>
    /// The Visit methods fill this collection and nothing here clears it, so reusing one instance
    /// across calls keeps the earlier icons.
    /// </summary>
    public Collection<ITreeListIcon> Icons { get; } = [];

    private void AddIcon(ResourceKey imageSource, string description)
    {
        Icons.Add(new TreeListIcon(imageSource, description));
    }

    #region ICallInfoVisitor Members
    public void VisitRoot(RootCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        // No icons for root
    }

    public void VisitBlocking(BlockingCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        AddIcon(CallResourceKeys.BlockingIcon, Strings.BlockingDescription);
    }

    public void VisitExceptionFilter(ExceptionFilterCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        AddIcon(CallResourceKeys.ExceptionFilterIcon, Strings.ExceptionFilter);
    }

    public void VisitJitCompilation(JitCompilationCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        AddIcon(CallResourceKeys.JitCompilationIcon, Strings.JitCompilationDescription);
    }

    public void VisitAppDomainCreation(AppDomainCreationCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        // App domain, assembly and module icons use the call's own Name as their description
        // instead of a fixed string.
        AddIcon(CallResourceKeys.AppDomainIcon, callInfo.Name);
    }

    public void VisitAppDomainShutdown(AppDomainShutdownCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        AddIcon(CallResourceKeys.AppDomainIcon, callInfo.Name);
    }

    public void VisitAssemblyLoad(AssemblyLoadCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        AddIcon(CallResourceKeys.AssemblyIcon, callInfo.Name);
    }

    public void VisitModuleLoad(ModuleLoadCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        AddIcon(CallResourceKeys.ModuleIcon, callInfo.Name);
    }

    public void VisitMethod(MethodCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        MethodDefinition methodDefinition = callInfo.Method.MethodDefinition;
        // A method with no semantics entries gets one generic method icon. Otherwise it gets one
        // icon per entry, so a method listed under two entries yields two icons.
        if (methodDefinition.Semantics.Count is 0)
        {
            AddMethodIcon(methodDefinition);
        }
        else
        {
            foreach (MethodSemantics methodSemantics in methodDefinition.Semantics)
            {
                AddMethodIcon(methodDefinition, methodSemantics);
            }
        }
    }

    /// <summary>
    /// Picks an icon set and a semantics name by member kind: method, property or event. It then
    /// uses the method's access bits to choose the icon within that set and an access word, and
    /// formats the access word and semantics name into the description.
    /// </summary>
    private void AddMethodIcon(MethodDefinition methodDefinition, MethodSemantics? methodSemantics = null)
    {
        AccessResourceKeys accessKeys;
        string semanticsName;
        if (methodSemantics is null)
        {
            accessKeys = CallResourceKeys.Method;
            semanticsName = Strings.Method;
        }
        else
        {
            switch (methodSemantics.AssociationType)
            {
                case MethodSemanticsType.Property:
                    accessKeys = CallResourceKeys.Property;
                    semanticsName = GetPropertySemanticsName(methodSemantics.Attributes);
                    break;

                case MethodSemanticsType.Event:
                    accessKeys = CallResourceKeys.Event;
                    semanticsName = GetEventSemanticsName(methodSemantics.Attributes);
                    break;

                default:
                    // Any association type other than Property and Event throws, so a new
                    // semantics kind must get its own case here.
                    throw Argument.InvalidEnumValue(methodSemantics.AssociationType, nameof(methodSemantics));
            }
        }

        ResourceKey imageSource;
        string accessName;
        // MemberAccessMask isolates the access bits. For example, a protected internal method
        // yields FamORAssem, which uses the protected icon but the protected internal text.
        switch (methodDefinition.Attributes & MethodAttributes.MemberAccessMask)
        {
            case MethodAttributes.Private:
            // PrivateScope is zero, so a method whose access bits are all clear is also shown as
            // private.
            case MethodAttributes.PrivateScope:
                imageSource = accessKeys.PrivateIcon;
                accessName = Strings.PrivateAccess;
                break;

            case MethodAttributes.Family:
                imageSource = accessKeys.ProtectedIcon;
                accessName = Strings.ProtectedAccess;
                break;

            case MethodAttributes.FamORAssem:
                imageSource = accessKeys.ProtectedIcon;
                accessName = Strings.ProtectedInternalAccess;
                break;

            case MethodAttributes.FamANDAssem:
                imageSource = accessKeys.ProtectedIcon;
                accessName = Strings.PrivateProtectedAccess;
                break;

            case MethodAttributes.Assembly:
                imageSource = accessKeys.InternalIcon;
                accessName = Strings.InternalAccess;
                break;

            case MethodAttributes.Public:
            // Public, and any access value not matched above, falls back to the public icon.
            default:
                imageSource = accessKeys.PublicIcon;
                accessName = Strings.PublicAccess;
                break;
        }

        // The access name is passed as the first format argument and the semantics name as the
        // second.
        string description = string.Format(Strings.MethodAccessAndSemantics, accessName, semanticsName);
        AddIcon(imageSource, description);
    }

    private static string GetPropertySemanticsName(MethodSemanticsAttributes attributes)
    {
        // Getter is tested before Setter, so a value carrying both flags is reported as a getter.
        // A value with neither flag is named as other.
        if (attributes.HasFlag(MethodSemanticsAttributes.Getter))
        {
            return Strings.PropertyGetterSemanticsName;
        }
        else if (attributes.HasFlag(MethodSemanticsAttributes.Setter))
        {
            return Strings.PropertySetterSemanticsName;
        }
        else
        {
            return Strings.PropertyOtherSemanticsName;
        }
    }

    private static string GetEventSemanticsName(MethodSemanticsAttributes attributes)
    {
        // The flags are tested in the order adder, remover, raiser, and the first one present
        // wins. Anything else is named as other.
        if (attributes.HasFlag(MethodSemanticsAttributes.Adder))
        {
            return Strings.EventAdderSemanticsName;
        }
        else if (attributes.HasFlag(MethodSemanticsAttributes.Remover))
        {
            return Strings.EventRemoverSemanticsName;
        }
        else if (attributes.HasFlag(MethodSemanticsAttributes.Raiser))
        {
            return Strings.EventRaiserSemanticsName;
        }
        else
        {
            return Strings.EventOtherSemanticsName;
        }
    }
    #endregion
}
