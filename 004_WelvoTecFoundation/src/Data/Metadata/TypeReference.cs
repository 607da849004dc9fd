/*
 * Models a type reference row. The constructor parses namespace, name and arity from the raw name,
 * and Attach resolves the optional resolution scope. EnclosingType is that scope only when it is
 * another TypeReference, and Namespace follows it outward.
 */
using System;
using System.Reflection.Metadata.Ecma335;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata;

public class TypeReference : MetadataItem, ITypeDefOrRef
{
    private readonly int? resolutionScopeToken;

    private readonly string name;
    private readonly string @namespace;
    private readonly int arity;

    private MetadataItem resolutionScope;

    public TypeReference(int token, string rawName, int? resolutionScopeToken)
        : base(token)
    {
        if (rawName == string.Empty)
        {
            throw new ArgumentException("Raw name is empty. Pass null instead.", "rawName");
        }

        RawName = rawName;

        this.resolutionScopeToken = resolutionScopeToken;

        // Only a scope token from the TypeRef table marks the name as nested for parsing.
        bool isNested =
            this.resolutionScopeToken.HasValue &&
            this.resolutionScopeToken.Value.GetTokenType() == TableIndex.TypeRef;

        MetadataHelper.ParseRawTypeName(rawName, isNested, out @namespace, out name, out arity);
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
            if (EnclosingType != null)
            {
                return EnclosingType.Namespace;
            }

            return @namespace;
        }
    }

    /// <summary>
    /// Unlike in TypeDefinition, arity here comes from the parsed raw name and does not need
    /// Attach.
    /// </summary>
    public int Arity
    {
        get { return arity; }
    }

    public MetadataItem ResolutionScope
    {
        get
        {
            ThrowIfNotAttached();
            return resolutionScope;
        }
    }

    public TypeReference EnclosingType
    {
        // Any other scope kind, or no scope, yields null, and Namespace then falls back to the
        // parsed value.
        get { return ResolutionScope as TypeReference; }
    }

    ITypeDefOrRef ITypeDefOrRef.EnclosingType
    {
        get
        {
            return EnclosingType;
        }
    }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        if (resolutionScopeToken.HasValue)
        {
            // The return value of TryGetItem is ignored, so Attach carries on whatever it reports.
            module.Metadata.TryGetItem(resolutionScopeToken.Value, out resolutionScope);
        }
    }
}
