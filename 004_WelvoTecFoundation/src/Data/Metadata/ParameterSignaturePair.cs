/*
 * Holds one signature parameter type with its zero-based position and the matching Parameter row,
 * which is null when metadata has no row for that position.
 */
using System;
using WelvoTec.Foundation.Data.Metadata.Signatures;

namespace WelvoTec.Foundation.Data.Metadata;

public class ParameterSignaturePair
{
    public ParameterSignaturePair(Parameter parameter, SignatureElement signature, int index)
    {
        Parameter = parameter;
        Signature = signature ?? throw new ArgumentNullException("signature");
        Index = index;
    }

    public Parameter Parameter { get; }

    public SignatureElement Signature { get; }

    public int Index { get; }
}
