/*
 * Models a type definition row. The constructor splits the raw name into namespace and name, and
 * Attach resolves the enclosing type, the ordered generic parameters and the custom attributes
 * through the module. Namespace and Arity are derived through EnclosingType, so, unlike Name and
 * RawName, they throw before Attach.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata.Ecma335;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata;

public class TypeDefinition : MetadataItem, ITypeDefOrRef
{
    private readonly int? enclosingTypeToken;
    private readonly string name;
    private readonly string @namespace;

    private TypeDefinition enclosingType;
    private ReadOnlyCollection<GenericParameter> genericParameters;
    private ReadOnlyCollection<CustomAttribute> customAttributes;

    public TypeDefinition(int token, string rawName, TypeAttributes attributes, int? enclosingTypeToken)
        : base(token)
    {
        if (rawName == string.Empty)
        {
            throw new ArgumentException("Raw name is empty. Pass null instead.", "rawName");
        }

        RawName = rawName;
        Attributes = attributes;

        this.enclosingTypeToken = enclosingTypeToken;

        // Only an enclosing token from the TypeDef table counts as nesting for name parsing. The
        // parsed arity is discarded because Arity is computed from the generic parameters instead.
        bool isNested =
            enclosingTypeToken.HasValue &&
            enclosingTypeToken.Value.GetTokenType() == TableIndex.TypeDef;

        MetadataHelper.ParseRawTypeName(rawName, isNested, out @namespace, out name, out _);
    }

    public string RawName { get; }

    public string Name
    {
        get { return name; }
    }

    public string Namespace
    {
        get
        {
            // Nested types report their outermost enclosing type's namespace through this
            // recursion.
            if (EnclosingType != null)
            {
                return EnclosingType.Namespace;
            }

            return @namespace;
        }
    }

    /// <summary>
    /// The enclosing type's generic parameter count is subtracted from this type's own list.
    /// Example: Outer has 1 parameter and Inner lists 3, so Inner's Arity is 2.
    /// </summary>
    public int Arity
    {
        get
        {
            if (EnclosingType == null)
            {
                return GenericParameters.Count;
            }

            return GenericParameters.Count - EnclosingType.GenericParameters.Count;
        }
    }

    public TypeAttributes Attributes { get; }

    public TypeDefinition EnclosingType
    {
        get
        {
            ThrowIfNotAttached();
            return enclosingType;
        }
    }

    ITypeDefOrRef ITypeDefOrRef.EnclosingType
    {
        get
        {
            return EnclosingType;
        }
    }

    public ReadOnlyCollection<GenericParameter> GenericParameters
    {
        get
        {
            ThrowIfNotAttached();
            return genericParameters;
        }
    }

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

        if (enclosingTypeToken.HasValue)
        {
            // Throws InvalidCastException when the token resolves to something other than a
            // TypeDefinition.
            enclosingType = (TypeDefinition)module.Metadata[enclosingTypeToken.Value];
        }

        // Ordering by Index keeps the list in parameter position order for callers that read it
        // positionally.
        genericParameters = module.Metadata.GetGenericParameters(Token).OrderBy(parameter => parameter.Index).ToReadOnlyCollection();
        customAttributes = module.Metadata.GetCustomAttributes(Token).ToReadOnlyCollection();
    }
}
