/*
 * Wraps the signature element that a by-reference type refers to. Attaching this node also
 * attaches the wrapped element, and Accept dispatches to VisitByReferenceType.
 */
using System;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class ByReferenceTypeElement : SignatureElement
{
    public ByReferenceTypeElement(SignatureElement type)
    {
        Type = type ?? throw new ArgumentNullException("type");
    }

    public SignatureElement Type { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        // Because base.Attach runs first, a second Attach throws before the inner element is
        // touched.
        Type.Attach(module);
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitByReferenceType(this);
    }
}
