using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata;

/// <summary>
/// Generic parameter metadata.
/// </summary>
public class GenericParameter : MetadataItem
{
    private readonly int parentToken;

    private MetadataItem? parent;

    /// <param name="token">A token that uniquely identifies the metadata item within its module.</param>
    /// <param name="parentToken">The token of the parent metadata item.</param>
    /// <param name="index">The index of the generic parameter.</param>
    /// <param name="name">The name of the generic parameter.</param>
    /// <param name="attributes">The attributes of the generic parameter.</param>
    public GenericParameter(int token, int parentToken, int index, string name,
        GenericParameterAttributes attributes)
        : base(token)
    {
        // A negative index is rejected because GetGenericParameters sorts parameters by index.
        if (index < 0)
            throw Exceptions.Argument.Negative(index, nameof(index));
        
        this.parentToken = parentToken;
        this.Index = index;
        this.Name = name ?? throw new ArgumentNullException(nameof(name));
        this.Attributes = attributes;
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
    /// The index of the generic parameter.
    /// </summary>
    public int Index { get; }

    /// <summary>
    /// The name of the generic parameter.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// The attributes of the generic parameter.
    /// </summary>
    public GenericParameterAttributes Attributes { get; }

    /// <inheritdoc />
    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module, nameof(module));

        base.Attach(module);
        this.parent = module.Metadata[this.parentToken];

        // Generic parameters can belong only to a type or a method definition.
        if (this.parent is not (TypeDefinition or MethodDefinition))
        {
            throw new InvalidOperationException(
                $"Parent metadata item is of invalid type '{this.parent.GetType()}'.");
        }
    }

    /// <inheritdoc />
    public override IEnumerable<object> GetLookupKeys()
    {
        // Registers the item under its parent so that the parameters of a type or method can be
        // looked up by token.
        return base.GetLookupKeys().Append(GetParentLookupKey(this.parentToken));
    }

    /// <summary>
    /// Returns the lookup key for retrieving parameters belonging to the specified metadata item
    /// by the parent metadata item's token.
    /// </summary>
    /// <param name="parentToken">The token of the parent metadata item.</param>
    /// <returns>The lookup key.</returns>
    public static object GetParentLookupKey(int parentToken)
    {
        // Tokens of different parents never collide, since the lookup type keeps keys of different
        // kinds apart.
        return MetadataLookupKey.Create(MetadataLookupType.GenericParameters, parentToken);
    }
}
