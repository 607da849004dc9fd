/*
 * Refers to a generic parameter of the enclosing type by zero-based index. No module lookup is
 * needed, so only the base Attach applies, and negative indexes are rejected.
 */
using System;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class GenericTypeParameterElement : SignatureElement
{
    public GenericTypeParameterElement(int index)
    {
        if (index < 0)
        {
            throw Argument.Negative(index, "index");
        }

        Index = index;
    }

    public int Index { get; }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitGenericTypeParameter(this);
    }
}
