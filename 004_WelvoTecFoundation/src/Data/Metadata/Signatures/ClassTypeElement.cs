/*
 * Represents a class type named by a metadata token. Attach resolves the token through the module
 * and accepts only a type definition, type reference or type specification.
 */
using System;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class ClassTypeElement : SignatureElement
{
    private readonly int typeToken;

    private MetadataItem type;

    public ClassTypeElement(int typeToken)
    {
        this.typeToken = typeToken;
    }

    public MetadataItem Type
    {
        get
        {
            ThrowIfNotAttached();
            return type;
        }
    }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        type = module.Metadata[typeToken];

        // Any other kind of item is rejected with InvalidOperationException naming its runtime
        // type, and the module has already been recorded by then.
        if (type is not TypeDefinition &&
            type is not TypeReference &&
            type is not TypeSpecification)
        {
            throw new InvalidOperationException($"Type metadata item is of invalid type '{type.GetType()}'.");
        }
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitClassType(this);
    }
}
