/*
 * Base for whole signatures: it keeps the signature header and binds the signature to a module at
 * most once.
 */
using System;
using System.Reflection.Metadata;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public abstract class Signature
{
    private ProfiledModule module;

    protected Signature(SignatureHeader header)
    {
        Header = header;
    }

    public SignatureHeader Header { get; }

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

        // A second Attach throws even with the same module, which stops subclasses from attaching
        // their element trees twice.
        if (this.module != null)
        {
            throw new InvalidOperationException("Signature is already attached to a module.");
        }

        this.module = module;
    }

    /// <summary>
    /// Subclass getters call this before returning module-bound data.
    /// </summary>
    protected void ThrowIfNotAttached()
    {
        if (module == null)
        {
            throw new InvalidOperationException("Signature is not attached to a module.");
        }
    }
}
