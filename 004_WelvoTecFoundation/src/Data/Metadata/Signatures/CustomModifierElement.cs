/*
 * Pairs a modifier type token and a required flag with the signature element it modifies. Attach
 * resolves and checks the modifier first and only then attaches the unmodified element, and Accept
 * dispatches to VisitCustomModifier.
 */
using System;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class CustomModifierElement : SignatureElement
{
    private readonly int modifierToken;

    private MetadataItem modifier;

    public CustomModifierElement(int modifierToken, SignatureElement unmodifiedElement, bool isRequired)
    {
        this.modifierToken = modifierToken;
        UnmodifiedElement = unmodifiedElement ?? throw new ArgumentNullException("unmodifiedElement");
        IsRequired = isRequired;
    }

    public MetadataItem Modifier
    {
        get
        {
            ThrowIfNotAttached();
            return modifier;
        }
    }

    public SignatureElement UnmodifiedElement { get; }

    public bool IsRequired { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        modifier = module.Metadata[modifierToken];

        // The same rule as for class and value types applies: only a type definition, reference or
        // specification may act as the modifier. If this throws, UnmodifiedElement stays
        // unattached while this node already counts as attached.
        if (modifier is not TypeDefinition &&
            modifier is not TypeReference &&
            modifier is not TypeSpecification)
        {
            throw new InvalidOperationException(
                $"Modifier metadata item is of invalid type '{modifier.GetType()}'.");
        }

        UnmodifiedElement.Attach(module);
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitCustomModifier(this);
    }
}
