/*
 * Models one method row of a module's metadata in two phases. The constructor keeps plain values
 * and raw tokens, and Attach resolves the declaring type, generic parameters, parameters and
 * custom attributes through the module's metadata, then attaches the signature tree. Getters for
 * the resolved members call ThrowIfNotAttached first, so they can only be used after Attach.
 * GetParameterSignaturePairs then matches the Parameter rows to the signature's parameter types by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata;

public class MethodDefinition : MetadataItem
{
    private readonly int declaringTypeToken;

    /// <summary>
    /// These fields are filled only by Attach and are null before it, which is why each getter
    /// guards with ThrowIfNotAttached.
    /// </summary>
    private TypeDefinition declaringType;
    private ReadOnlyCollection<GenericParameter> genericParameters;
    private ReadOnlyCollection<Parameter> parameters;
    private ReadOnlyCollection<CustomAttribute> customAttributes;

    public MethodDefinition(
        int token,
        int declaringTypeToken,
        string name,
        MethodAttributes attributes,
        MethodImplAttributes implementationAttributes,
        int relativeVirtualAddress,
        MethodSignature signature,
        IEnumerable<MethodSemantics> semantics) : base(token)
    {
        ArgumentNullException.ThrowIfNull(semantics);

        this.declaringTypeToken = declaringTypeToken;

        Name = name ?? throw new ArgumentNullException("name");
        Attributes = attributes;
        ImplementationAttributes = implementationAttributes;
        RelativeVirtualAddress = relativeVirtualAddress;
        Signature = signature ?? throw new ArgumentNullException("signature");
        // Semantics is copied at construction and needs no module, so it can be read before
        // Attach.
        Semantics = semantics.ToReadOnlyCollection();
    }

    public TypeDefinition DeclaringType
    {
        get
        {
            ThrowIfNotAttached();
            return declaringType;
        }
    }

    public string Name { get; }

    public MethodAttributes Attributes { get; }

    public MethodImplAttributes ImplementationAttributes { get; }

    public int RelativeVirtualAddress { get; }

    public MethodSignature Signature { get; }

    public ReadOnlyCollection<MethodSemantics> Semantics { get; }

    public ReadOnlyCollection<GenericParameter> GenericParameters
    {
        get
        {
            ThrowIfNotAttached();
            return genericParameters;
        }
    }

    public ReadOnlyCollection<Parameter> Parameters
    {
        get
        {
            ThrowIfNotAttached();
            return parameters;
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

        // The cast throws InvalidCastException if the token resolves to something other than a
        // TypeDefinition.
        declaringType = (TypeDefinition)module.Metadata[declaringTypeToken];

        Signature.Attach(module);

        // Sorting by Index and SequenceNumber puts these lists in ascending order, and
        // GetParameterSignaturePairs relies on that order for parameters.
        genericParameters = module.Metadata.GetGenericParameters(Token).OrderBy(parameter => parameter.Index).ToReadOnlyCollection();
        parameters = module.Metadata.GetParameters(Token).OrderBy(parameter => parameter.SequenceNumber).ToReadOnlyCollection();
        customAttributes = module.Metadata.GetCustomAttributes(Token).ToReadOnlyCollection();
    }

    /// <summary>
    /// Walks the ascending Parameters alongside Signature.ParameterTypes and yields one pair per
    /// signature type, with a null Parameter where no row has that slot's sequence number. Slots
    /// start at 1, so a row with SequenceNumber 0 is never paired. Example: rows 0 and 2 with types
    /// A, B, C give (null, A, 0), (row 2, B, 1), (null, C, 2). The body runs lazily, so the
    /// attachment check in Parameters fires on first enumeration.
    /// </summary>
    public IEnumerable<ParameterSignaturePair> GetParameterSignaturePairs()
    {
        using var parameterEnumerator = Parameters.GetEnumerator();
        bool parameterEnumeratorEof = !parameterEnumerator.MoveNext();

        int index = 1;

        using var signatureEnumerator = Signature.ParameterTypes.GetEnumerator();
        while (signatureEnumerator.MoveNext())
        {
            var signature = signatureEnumerator.Current;

            // At most one parameter row is skipped per slot.
            if (!parameterEnumeratorEof &&
                parameterEnumerator.Current.SequenceNumber < index)
            {
                parameterEnumeratorEof = !parameterEnumerator.MoveNext();
            }

            var parameter =
                !parameterEnumeratorEof &&
                parameterEnumerator.Current.SequenceNumber == index ?
                    parameterEnumerator.Current :
                    null;

            yield return new ParameterSignaturePair(parameter, signature, index - 1);

            index++;
        }
    }
}
