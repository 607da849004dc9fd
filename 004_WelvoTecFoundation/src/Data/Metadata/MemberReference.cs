using System;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata;

/// <summary>
/// MemberReference metadata.
/// </summary>
public class MemberReference : MetadataItem
{
    private readonly int parentToken;

    private MetadataItem? parent;

    /// <param name="token">A token that uniquely identifies the metadata item within its module.</param>
    /// <param name="parentToken">The token of the parent metadata item.</param>
    /// <param name="name">The name of the member.</param>
    /// <param name="signature">The signature of the member.</param>
    public MemberReference(int token, int parentToken, string name, Signature signature)
        : base(token)
    {
        this.parentToken = parentToken;
        this.Name = name ?? throw new ArgumentNullException(nameof(name));
        this.Signature = signature ?? throw new ArgumentNullException(nameof(signature));
    }

    /// <summary>
    /// The parent metadata item.
    /// </summary>
    public MetadataItem Parent
    {
        get
        {
            this.ThrowIfNotAttached();
            return this.parent!; // cannot fail due to attach check
        }
    }

    /// <summary>
    /// The name of the member.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// The signature of the member.
    /// </summary>
    public Signature Signature { get; }

    /// <inheritdoc />
    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module, nameof(module));

        base.Attach(module);
        this.parent = module.Metadata[this.parentToken];

        // Only these four parent kinds are accepted; anything else throws after the parent is
        // stored.
        if (this.parent is not (TypeDefinition or TypeReference or TypeSpecification or MethodDefinition))
        {
            throw new InvalidOperationException(
                $"Parent metadata item is of invalid type '{this.parent.GetType()}'.");
        }

        // The signature is attached last, after the parent check has passed.
        this.Signature.Attach(module);
    }
}
