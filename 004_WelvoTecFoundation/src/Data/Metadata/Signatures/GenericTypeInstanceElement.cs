/*
 * Represents a generic type applied to type arguments, both held as signature elements. Attach
 * attaches the generic type and then each argument in list order, and Accept dispatches to
 * VisitGenericTypeInstance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public class GenericTypeInstanceElement : SignatureElement
{
    public GenericTypeInstanceElement(SignatureElement genericType, IEnumerable<SignatureElement> typeArguments)
    {
        GenericType = genericType ?? throw new ArgumentNullException("genericType");

        ArgumentNullException.ThrowIfNull(typeArguments);
        TypeArguments = typeArguments.ToReadOnlyCollection();
    }

    public SignatureElement GenericType { get; }

    public ReadOnlyCollection<SignatureElement> TypeArguments { get; }

    public override void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        base.Attach(module);

        GenericType.Attach(module);

        // Each argument node can be attached only once, so an element instance used twice in the
        // tree makes the second Attach throw. The first failure stops the loop and leaves later
        // arguments unattached.
        foreach (var typeArgument in TypeArguments)
        {
            typeArgument.Attach(module);
        }
    }

    public override void Accept(ISignatureElementVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);

        visitor.VisitGenericTypeInstance(this);
    }
}
