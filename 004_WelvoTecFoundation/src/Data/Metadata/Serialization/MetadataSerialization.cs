using System.Reflection;
using System.Reflection.Metadata;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Foundation.Data.Metadata.Signatures.Serialization;

namespace WelvoTec.Foundation.Data.Metadata.Serialization;

/// <summary>
/// Conversions from the metadata messages to the metadata model. Tokens travel as unsigned numbers
/// and keep their bits; an optional token is 0 when absent.
/// </summary>
internal static class MetadataSerialization
{
    public static int ConvertToken(uint token)
    {
        return unchecked((int)token);
    }

    public static int? ConvertNullableToken(uint token)
    {
        return token == 0 ? null : ConvertToken(token);
    }

    /// <summary>
    /// A message with no signature kind set throws InvalidOperationException.
    /// </summary>
    public static Signature ToSignature(this SignatureMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        var header = new SignatureHeader(checked((byte)message.Header));
        return message.SubTypeCase switch
        {
            SignatureMessage.SubTypeOneofCase.MethodSignature => new MethodSignature(header,
                checked((int)message.MethodSignature.GenericParameterCount),
                checked((int)message.MethodSignature.RequiredParameterCount),
                message.MethodSignature.ReturnType.ToSignatureElement(),
                message.MethodSignature.ParameterTypes.Select(p => p.ToSignatureElement())),
            _ => throw new InvalidOperationException($"Invalid subtype '{message.SubTypeCase}'.")
        };
    }

    public static MethodSemantics ToMethodSemantics(this MethodSemanticsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        return new MethodSemantics(ConvertToken(message.AssociatedToken), (MethodSemanticsAttributes)(int)message.Attributes);
    }
}
