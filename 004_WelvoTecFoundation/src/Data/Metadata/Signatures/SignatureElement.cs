/*
 * Base for every signature node. It binds the node to a module at most once and declares Accept
 * for visitor dispatch. Subclasses that hold child nodes or tokens override Attach, call this
 * version first, and then attach their children or resolve their tokens.
 */
using System;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public abstract class SignatureElement
{
    private ProfiledModule module;

    public abstract void Accept(ISignatureElementVisitor visitor);

    protected SignatureElement()
    {
    }

    public ProfiledModule Module
    {
        get
        {
            ThrowIfNotAttached();
            return module;
        }
    }

    public virtual void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        if (this.module != null)
        {
            throw new InvalidOperationException("Signature element is already attached to a module.");
        }

        this.module = module;
    }

    protected void ThrowIfNotAttached()
    {
        if (module == null)
        {
            throw new InvalidOperationException("Signature element is not attached to a module.");
        }
    }
}
