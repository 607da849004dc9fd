/*
 * Stores the profiler objects of one cache by id, with all access guarded by the cache's SyncRoot.
 * Load clears the table and refills it from the subclass's CreateObjects without attaching
 * anything. Attach then attaches every stored object, so callers load all tables first. Add
 * inserts and attaches a single object immediately.
 */
using System;
using System.Collections.Generic;

namespace WelvoTec.Foundation.Data.Objects;

public abstract class ProfilerObjectTable<T> where T : ProfilerObject
{
    protected ProfilerObjectTable(IProfilerObjectCache cache)
    {
        this.Cache = cache ?? throw new ArgumentNullException(nameof(cache));
    }

    protected abstract IEnumerable<T> CreateObjects(IProfilerDatabaseConnection connection);

    public IProfilerObjectCache Cache { get; }
    
    private readonly Dictionary<long, T> items = new();

    public void Add(T item)
    {
        ArgumentNullException.ThrowIfNull(item, nameof(item));
        
        lock (this.Cache.SyncRoot)
        {
            // A duplicate id makes the dictionary Add throw before the item is attached.
            this.items.Add(item.Id, item);
            item.Attach(this.Cache);
        }
    }

    public T this[long id]
    {
        get
        {
            lock (this.Cache.SyncRoot)
            {
                return this.items[id];
            }
        }
    }
    
    public int Count
    {
        get
        {
            lock (this.Cache.SyncRoot)
            {
                return this.items.Count;
            }
        }
    }
    
    public void Load(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection, nameof(connection));

        lock (this.Cache.SyncRoot)
        {
            // A duplicate id coming from CreateObjects makes Add throw, leaving the table partly
            // filled.
            this.items.Clear();

            foreach (var result in this.CreateObjects(connection))
            {
                this.items.Add(result.Id, result);
            }
        }
    }

    public void Attach()
    {
        lock (this.Cache.SyncRoot)
        {
            foreach (var item in this.items.Values)
            {
                // An object that is already attached throws here, so calling Attach twice without
                // a Load in between fails.
                item.Attach(this.Cache);
            }
        }
    }
}
