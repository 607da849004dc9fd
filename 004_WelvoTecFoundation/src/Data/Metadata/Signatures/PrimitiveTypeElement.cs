/*
 * Represents a built-in type by its PrimitiveTypeCode. It resolves nothing from the module, so it
 * keeps the base Attach.
 */
using System;
using System.Reflection.Metadata;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class PrimitiveTypeElement : SignatureElement
{
    public PrimitiveTypeElement(PrimitiveTypeCode typeCode)
    {
        TypeCode = typeCode;
    }

    public PrimitiveTypeCode TypeCode { get; }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitPrimitiveType(this);
    }
}
