/*
 * Wraps the element type that an unmanaged pointer points to. Attach records the module and then
 * attaches that element, and Accept dispatches to VisitPointerType.
 */
using System;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class PointerTypeElement : SignatureElement
{
    public PointerTypeElement(SignatureElement type)
    {
        Type = type ?? throw new ArgumentNullException("type");
    }

    public SignatureElement Type { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        Type.Attach(module);
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitPointerType(this);
    }
}
