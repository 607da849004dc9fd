/*
 * Base for objects loaded from the profiler database. Each has a long Id and is bound once to an
 * object cache through Attach. Members that need the cache call ThrowIfNotAttached first, so they
 * fail with InvalidOperationException before attachment.
 */
using System;

namespace WelvoTec.Foundation.Data.Objects;

public abstract class ProfilerObject
{
    private IProfilerObjectCache? cache;

    protected ProfilerObject(long id)
    {
        this.Id = id;
    }

    public long Id { get; }
    
    public IProfilerObjectCache Cache
    {
        get
        {
            this.ThrowIfNotAttached();
            return this.cache!; // cannot fail due to attach check
        }
    }
    
    public virtual void Attach(IProfilerObjectCache cache)
    {
        ArgumentNullException.ThrowIfNull(cache, nameof(cache));
        
        // A second Attach throws instead of rebinding, so an object stays with the first cache it
        // was given.
        if (this.cache != null)
            throw new InvalidOperationException("Object is already attached to a cache.");
        
        this.cache = cache;
    }
    
    protected void ThrowIfNotAttached()
    {
        if (this.cache == null)
            throw new InvalidOperationException("Object is not attached to a cache.");
    }
}
