/*
 * Ties a metadata token to a signature element tree. Attach records the module and then attaches
 * that tree, which resolves any tokens inside it.
 */
using System;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata;

public class TypeSpecification : MetadataItem
{
    public TypeSpecification(int token, SignatureElement signature)
        : base(token)
    {
        Signature = signature ?? throw new ArgumentNullException("signature");
    }

    public SignatureElement Signature { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        Signature.Attach(module);
    }
}
