/*
 * Describes a general array type in a signature as an element type plus rank, sizes and lower
 * bounds, all fixed at construction. Attach records the module and then attaches the element type,
 * and Accept hands the node to the visitor's array method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class ArrayTypeElement : SignatureElement
{
    public ArrayTypeElement(SignatureElement elementType, int rank, IEnumerable<int> sizes, IEnumerable<int> lowerBounds)
    {
        ElementType = elementType ?? throw new ArgumentNullException("elementType");

        // Rank may be zero but not negative. Sizes and LowerBounds are copied as given into
        // read-only collections.
        if (rank < 0)
        {
            throw Argument.Negative(rank, "rank");
        }

        Rank = rank;

        ArgumentNullException.ThrowIfNull(sizes);
        Sizes = sizes.ToReadOnlyCollection();

        ArgumentNullException.ThrowIfNull(lowerBounds);
        LowerBounds = lowerBounds.ToReadOnlyCollection();
    }

    public SignatureElement ElementType { get; }

    public int Rank { get; }

    public ReadOnlyCollection<int> Sizes { get; }

    public ReadOnlyCollection<int> LowerBounds { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        ElementType.Attach(module);
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitArrayType(this);
    }
}
