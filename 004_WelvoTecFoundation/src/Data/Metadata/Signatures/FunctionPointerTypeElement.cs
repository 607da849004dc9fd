/*
 * Represents a function pointer type by its method signature. Attach records the module and then
 * attaches that signature with its return and parameter types, and Accept dispatches to
 * VisitFunctionPointerType.
 */
using System;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class FunctionPointerTypeElement : SignatureElement
{
    public FunctionPointerTypeElement(MethodSignature signature)
    {
        Signature = signature ?? throw new ArgumentNullException("signature");
    }

    public MethodSignature Signature { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        Signature.Attach(module);
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitFunctionPointerType(this);
    }
}
