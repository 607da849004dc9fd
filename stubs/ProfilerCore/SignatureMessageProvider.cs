// Part of the stand-in for the native profiler core: turns signature blobs into signature messages.
using System.Collections.Immutable;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using WelvoTec.Foundation.Data.Metadata.Signatures.Serialization;

namespace WelvoTec.ProfilerCore;

/// <summary>
/// Decodes signatures with System.Reflection.Metadata into the messages of metadata_signatures.proto;
/// types of this module stand as their TypeDef or TypeRef tokens.
/// </summary>
internal sealed class SignatureMessageProvider : ISignatureTypeProvider<SignatureElementMessage, object?>
{
    public static readonly SignatureMessageProvider Instance = new();

    public static SignatureMessage ToMessage(MethodSignature<SignatureElementMessage> signature)
    {
        var message = new MethodSignatureMessage
        {
            GenericParameterCount = (uint)signature.GenericParameterCount,
            RequiredParameterCount = (uint)signature.RequiredParameterCount,
            ReturnType = signature.ReturnType,
        };
        message.ParameterTypes.Add(signature.ParameterTypes);
        return new SignatureMessage { Header = signature.Header.RawValue, MethodSignature = message };
    }

    public SignatureElementMessage GetPrimitiveType(System.Reflection.Metadata.PrimitiveTypeCode typeCode)
        => new() { PrimitiveType = new PrimitiveTypeMessage { TypeCode = (Foundation.Data.Metadata.Signatures.Serialization.PrimitiveTypeCode)typeCode } };

    public SignatureElementMessage GetTypeFromDefinition(MetadataReader reader, TypeDefinitionHandle handle, byte rawTypeKind)
        => GetType(MetadataTokens.GetToken(handle), rawTypeKind);

    public SignatureElementMessage GetTypeFromReference(MetadataReader reader, TypeReferenceHandle handle, byte rawTypeKind)
        => GetType(MetadataTokens.GetToken(handle), rawTypeKind);

    public SignatureElementMessage GetTypeFromSpecification(MetadataReader reader, object? genericContext, TypeSpecificationHandle handle, byte rawTypeKind)
        => reader.GetTypeSpecification(handle).DecodeSignature(this, genericContext);

    private static SignatureElementMessage GetType(int token, byte rawTypeKind)
        => rawTypeKind == (byte)SignatureTypeKind.ValueType
            ? new() { ValueType = new ValueTypeMessage { TypeToken = (uint)token } }
            : new() { ClassType = new ClassTypeMessage { TypeToken = (uint)token } };

    public SignatureElementMessage GetSZArrayType(SignatureElementMessage elementType)
        => new() { SzArrayType = new SzArrayTypeMessage { ElementType = elementType } };

    public SignatureElementMessage GetArrayType(SignatureElementMessage elementType, ArrayShape shape)
    {
        var message = new ArrayTypeMessage { ElementType = elementType, Rank = (uint)shape.Rank };
        message.Sizes.Add(shape.Sizes.Select(s => (uint)s));
        message.LowerBounds.Add(shape.LowerBounds);
        return new() { ArrayType = message };
    }

    public SignatureElementMessage GetByReferenceType(SignatureElementMessage elementType)
        => new() { ByReferenceType = new ByReferenceTypeMessage { Type = elementType } };

    public SignatureElementMessage GetPointerType(SignatureElementMessage elementType)
        => new() { PointerType = new PointerTypeMessage { Type = elementType } };

    public SignatureElementMessage GetPinnedType(SignatureElementMessage elementType) => elementType;

    public SignatureElementMessage GetGenericInstantiation(SignatureElementMessage genericType, ImmutableArray<SignatureElementMessage> typeArguments)
    {
        var message = new GenericTypeInstanceMessage { GenericType = genericType };
        message.TypeArguments.Add(typeArguments);
        return new() { GenericTypeInstance = message };
    }

    public SignatureElementMessage GetGenericTypeParameter(object? genericContext, int index)
        => new() { GenericTypeParameter = new GenericTypeParameterMessage { Index = (uint)index } };

    public SignatureElementMessage GetGenericMethodParameter(object? genericContext, int index)
        => new() { GenericMethodParameter = new GenericMethodParameterMessage { Index = (uint)index } };

    public SignatureElementMessage GetFunctionPointerType(MethodSignature<SignatureElementMessage> signature)
        => new() { FunctionPointerType = new FunctionPointerTypeMessage { Signature = ToMessage(signature) } };

    public SignatureElementMessage GetModifiedType(SignatureElementMessage modifier, SignatureElementMessage unmodifiedType, bool isRequired)
        => new()
        {
            CustomModifier = new CustomModifierMessage
            {
                Required = isRequired,
                ModifierToken = modifier.ClassType?.TypeToken ?? modifier.ValueType.TypeToken,
                UnmodifiedElement = unmodifiedType,
            }
        };
}
