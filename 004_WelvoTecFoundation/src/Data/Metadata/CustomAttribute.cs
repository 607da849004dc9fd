using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata;

/// <summary>
/// Custom attribute metadata.
/// </summary>
public class CustomAttribute : MetadataItem
{
    private readonly int parentToken;
    private readonly int constructorToken;

    private MetadataItem? parent;
    private MetadataItem? constructor;

    /// <param name="token">A token that uniquely identifies the metadata item within its module.</param>
    /// <param name="parentToken">The token of the parent metadata item.</param>
    /// <param name="constructorToken">The token of the constructor metadata item.</param>
    /// <param name="value">Serialized constructor arguments.</param>
    public CustomAttribute(int token, int parentToken, int constructorToken, byte[]? value)
        : base(token)
    {
        this.parentToken = parentToken;
        this.constructorToken = constructorToken;
        this.Value = value != null ? value.ToReadOnlyCollection() : null;
    }   

    /// <summary>
    /// The parent metadata item.
    /// </summary>
    public MetadataItem Parent
    {
        get
        {
            this.ThrowIfNotAttached();
            return this.parent!; // cannot fail due to attach check
        }
    }
    
    /// <summary>
    /// The constructor metadata item.
    /// </summary>
    public MetadataItem Constructor
    {
        get
        {
            this.ThrowIfNotAttached();
            return this.constructor!; // cannot fail due to attach check
        }
    }

    /// <summary>
    /// The serialized constructor arguments.
    /// </summary>
    public ReadOnlyCollection<byte>? Value { get; }

    /// <inheritdoc />
    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module, nameof(module));

        base.Attach(module);
        this.parent = module.Metadata[this.parentToken];
        this.constructor = module.Metadata[this.constructorToken];

        // Only a MethodDefinition or a MemberReference is accepted as a constructor; any other
        // kind throws once the parent and constructor are already assigned.
        if (this.constructor is not (MethodDefinition or MemberReference))
        {
            throw new InvalidOperationException(
                $"Constructor metadata item is of invalid type '{this.constructor.GetType()}'.");
        }
    }

    /// <inheritdoc />
    public override IEnumerable<object> GetLookupKeys()
    {
        // The extra parent key lets GetCustomAttributes find every attribute of one item without
        // scanning the table.
        return base.GetLookupKeys().Append(GetParentLookupKey(this.parentToken));
    }

    /// <summary>
    /// Returns the lookup key for retrieving custom attributes belonging to the specified metadata item
    /// by the parent metadata item's token.
    /// </summary>
    /// <param name="parentToken">The token of the parent metadata item.</param>
    /// <returns>The lookup key.</returns>
    public static object GetParentLookupKey(int parentToken)
    {
        return MetadataLookupKey.Create(MetadataLookupType.CustomAttributes, parentToken);
    }
}

public static class CustomAttributeExtensions
{
    /// <summary>
    /// Matches by the full name of the attribute type, so nested types use '+' and generic types
    /// keep their backtick arity suffix. Attributes must be attached, and each one is yielded
    /// lazily.
    /// </summary>
    public static IEnumerable<CustomAttribute> Find(this IEnumerable<CustomAttribute> attributes, string attributeName)
    {
        ArgumentNullException.ThrowIfNull(attributes, nameof(attributes));
        ArgumentNullException.ThrowIfNull(attributeName, nameof(attributeName));

        foreach (var attribute in attributes)
        {
            switch (attribute.Constructor)
            {
                // Check the type of the custom attribute.
                case MethodDefinition methodDefinition:
                    // A constructor defined in this module names the attribute through its
                    // declaring type.
                    if (methodDefinition.DeclaringType.GetFullName() == attributeName)
                    {
                        yield return attribute;
                    }
                    break;

                // Check the full name of the custom attribute.
                case MemberReference memberReference:
                    // A referenced constructor names the attribute through the parent of the
                    // member reference.
                    if (GetFullAttributeName(memberReference) == attributeName)
                    {
                        yield return attribute;
                    }
                    break;

                default:
                    throw new InvalidOperationException(
                        $"Custom attribute constructor metadata is of unexpected type '{attribute.Constructor.GetType()}'.");
            }
        }
    }
    
    /// <summary>
    /// The parent may be a type definition, reference or specification, or a method definition; any
    /// other kind throws.
    /// </summary>
    private static string GetFullAttributeName(MemberReference constructor)
    {
        switch (constructor.Parent)
        {
            case ITypeDefOrRef typeDefOrRef:
                return typeDefOrRef.GetFullName();
            case MethodDefinition methodDefinition:
                return methodDefinition.DeclaringType.GetFullName();
            default:
                throw new InvalidOperationException(
                    $"Custom attribute constructor parent metadata is of unexpected type '{constructor.Parent.GetType()}'.");
        }
    }
}
