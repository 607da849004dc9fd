/*
 * Models a parameter row. The constructor checks and stores its sequence number, name and flags
 * along with the raw parent token, and Attach resolves the parent MethodDefinition and the custom
 * attributes. Parent and CustomAttributes throw until Attach has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;
using static WelvoTec.Shared.Exceptions;
using System.Reflection;

namespace WelvoTec.Foundation.Data.Metadata;

public class Parameter : MetadataItem
{
    private readonly int parentToken;

    private MethodDefinition parent;
    private ReadOnlyCollection<CustomAttribute> customAttributes;

    public Parameter(int token, int parentToken, int sequenceNumber, string name, ParameterAttributes attributes)
        : base(token)
    {
        // Sequence numbers must be zero or more. MethodDefinition pairs a row with signature
        // position SequenceNumber - 1, so row 0 is never paired.
        if (sequenceNumber < 0)
        {
            throw Argument.Negative(sequenceNumber, "sequenceNumber");
        }

        // An unnamed parameter is represented by null, never by an empty string.
        if (name == string.Empty)
        {
            throw new ArgumentException("Name is empty. Pass null instead.", "name");
        }

        this.parentToken = parentToken;

        SequenceNumber = sequenceNumber;
        Name = name;
        Attributes = attributes;
    }

    public MethodDefinition Parent
    {
        get
        {
            ThrowIfNotAttached();
            return parent;
        }
    }

    public int SequenceNumber { get; }

    public string Name { get; }

    public System.Reflection.ParameterAttributes Attributes { get; }

    public ReadOnlyCollection<CustomAttribute> CustomAttributes
    {
        get
        {
            ThrowIfNotAttached();
            return customAttributes;
        }
    }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        // Throws InvalidCastException if the parent token resolves to an item that is not a
        // MethodDefinition.
        parent = (MethodDefinition)module.Metadata[parentToken];
        customAttributes = module.Metadata.GetCustomAttributes(Token).ToReadOnlyCollection();
    }

    /// <summary>
    /// Adds a key built from the parent method token to the base keys. GetParentLookupKey builds
    /// the same key from a method token alone, so the two sides match.
    /// </summary>
    public override IEnumerable<object> GetLookupKeys()
    {
        return base.GetLookupKeys().Append(GetParentLookupKey(parentToken));
    }

    public static object GetParentLookupKey(int parentToken)
    {
        return MetadataLookupKey.Create(MetadataLookupType.Parameters, parentToken);
    }
}
