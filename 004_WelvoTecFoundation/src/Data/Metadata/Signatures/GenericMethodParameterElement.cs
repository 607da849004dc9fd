/*
 * Refers to a generic parameter of the method by zero-based index. It needs no module data, so it
 * keeps the base Attach and only checks that the index is not negative.
 */
using System;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class GenericMethodParameterElement : SignatureElement
{
    public GenericMethodParameterElement(int index)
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

        visitor.VisitGenericMethodParameter(this);
    }
}
