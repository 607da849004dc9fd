/*
 * Represents an array signature by its element type alone, without the rank, sizes or bounds that
 * ArrayTypeElement carries. Attach records the module and attaches the element type, and Accept
 * dispatches to VisitSZArrayType.
 */
using System;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class SZArrayTypeElement : SignatureElement
{
    public SZArrayTypeElement(SignatureElement elementType)
    {
        ElementType = elementType ?? throw new ArgumentNullException("elementType");
    }

    public SignatureElement ElementType { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        ElementType.Attach(module);
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitSZArrayType(this);
    }
}
