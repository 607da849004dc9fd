using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Metadata;

/// <summary>
/// Abstract class that represents metadata in a ProfiledModule.
/// </summary>
public abstract class MetadataItem
{
    private ProfiledModule? module;

    /// <param name="token">A token that uniquely identifies the metadata item within its module.</param>
    protected MetadataItem(int token)
    {
        this.Token = token;
    }

    /// <summary>
    /// A token that uniquely identifies the metadata item within its module.
    /// </summary>
    public int Token { get; }

    /// <summary>
    /// The module containing the metadata value.
    /// </summary>
    public ProfiledModule Module
    {
        get
        {
            this.ThrowIfNotAttached();
            return this.module!; // cannot fail due to attach check
        }
    }

    /// <summary>
    /// Attaches the metadata item to its module.
    /// </summary>
    public virtual void Attach(ProfiledModule module)
    {
        ArgumentNullException.ThrowIfNull(module, nameof(module));
        
        // Attaching twice throws, so each item belongs to one module.
        if (this.module != null)
            throw new InvalidOperationException("Metadata item is already attached to a module.");

        this.module = module;
    }

    /// <summary>
    /// Throws <see cref="InvalidOperationException"/> if the metadata item is not currently attached
    /// to a profiled module.
    /// </summary>
    protected void ThrowIfNotAttached()
    {
        if (this.module == null)
            throw new InvalidOperationException("Metadata item is not attached to a module.");
    }
    
    /// <summary>
    /// Keys under which MetadataTable indexes this item in addition to its token; overrides append
    /// to this.
    /// </summary>
    public virtual IEnumerable<object> GetLookupKeys()
    {
        return Enumerable.Empty<object>();
    }
}
