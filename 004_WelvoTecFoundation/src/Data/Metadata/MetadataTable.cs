/*
 * Stores a module's metadata items by token, plus a multi-valued lookup from each item's
 * GetLookupKeys to the item. Load replaces all contents with the rows stored for the module in the
 * database, while AddRange only adds items whose token is not already present. Every item in a
 * batch is registered before any of them is attached. One lock guards both collections. The
 * extension methods use the lookup to find generic parameters, parameters and custom attributes by
 * parent token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Metadata.Serialization;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata;

public class MetadataTable
{    
    public MetadataTable(ProfiledModule module)
    {
        this.Module = module ?? throw new ArgumentNullException(nameof(module));
    }

    public ProfiledModule Module { get; }

    private readonly object                                  thisLock = new();
    private readonly Dictionary<int, MetadataItem>           items    = new();
    private readonly MutableLookup<object, MetadataItem>     lookup   = new();

    /// <summary>
    /// An unknown token makes the dictionary indexer throw KeyNotFoundException. Use TryGetItem to
    /// test for presence.
    /// </summary>
    public MetadataItem this[int token]
    {
        get
        {
            lock (this.thisLock)
            {
                return this.items[token];
            }
        }
    }

    public bool TryGetItem(int token, [NotNullWhen(true)] out MetadataItem? item)
    {
        lock (this.thisLock)
        {
            return this.items.TryGetValue(token, out item);
        }
    }
    
    /// <summary>
    /// Only called from Load, which already holds thisLock.
    /// </summary>
    private void Clear()
    {
        this.items.Clear();
        this.lookup.Clear();
    }

    public void Load(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection, nameof(connection));

        lock (this.thisLock)
        {
            this.Clear();

            // ToList runs the query and parses every Data blob with the MetadataMessage parser
            // before any item is added. A parse failure therefore happens after Clear, leaving the
            // table empty.
            var messages = 
                connection.ExecuteQuery<MetadataRow>(
                    @"
                    select Data
                    from Metadata
                    where ModuleId = @ModuleId",
                    new { ModuleId = this.Module.Id })
                .Select(r => MetadataMessage.Parser.ParseFrom(r.Data))
                .ToList();
            
            var items = messages.Select(m => m.ToMetadataItem()).ToList();
            
            this.AddAndAttach(items);
        }
    }

    public void AddRange(IEnumerable<MetadataItem> items)
    {
        ArgumentNullException.ThrowIfNull(items, nameof(items));

        lock (this.thisLock)
        {
            // Only tokens already in the table are filtered out. Two input items that share a new
            // token make the dictionary Add throw on the second one.
            var newItems = items.Where(i => !this.items.ContainsKey(i.Token)).ToList();
            this.AddAndAttach(newItems);
        }
    }

    /// <summary>
    /// Runs in two passes so that every token and lookup key of the batch is registered before any
    /// item's Attach runs. The sequence is enumerated twice, so callers pass lists. If an Attach
    /// throws, the earlier items stay added and attached.
    /// </summary>
    private void AddAndAttach(IEnumerable<MetadataItem> items)
    {
        foreach (var item in items)
        {
            this.items.Add(item.Token, item);
            this.AddToLookup(item);
        }
            
        foreach (var item in items)
        {
            item.Attach(this.Module);
        }
    }

    private void AddToLookup(MetadataItem item)
    {
        foreach (var key in item.GetLookupKeys())
        {
            this.lookup.Add(key, item);
        }
    }
        
    /// <summary>
    /// This is an iterator, so the lock is taken when enumeration starts and held until it finishes
    /// or is disposed. An unknown key yields nothing.
    /// </summary>
    public IEnumerable<MetadataItem> Lookup(object key)
    {
        ArgumentNullException.ThrowIfNull(key, nameof(key));

        lock (this.thisLock)
        {
            if (this.lookup.TryGetValue(key, out var group))
            {
                foreach (var entry in group)
                {
                    yield return entry;
                }
            }
        }
    }
}

public static class MetadataTableExtensions
{
    public static IEnumerable<GenericParameter> GetGenericParameters(this MetadataTable table, int parentToken)
    {
        ArgumentNullException.ThrowIfNull(table, nameof(table));

        var key = GenericParameter.GetParentLookupKey(parentToken);
        var unorderedItems = table.Lookup(key).OfType<GenericParameter>();
        // Sorted by Index so callers get generic parameters in positional order, whatever order
        // they were added in.
        return unorderedItems.OrderBy(p => p.Index);
    }
    
    public static IEnumerable<Parameter> GetParameters(this MetadataTable table, int parentToken)
    {
        ArgumentNullException.ThrowIfNull(table, nameof(table));

        var key = Parameter.GetParentLookupKey(parentToken);
        var unorderedItems = table.Lookup(key).OfType<Parameter>();
        // Sorted by SequenceNumber, in the same way as generic parameters.
        return unorderedItems.OrderBy(p => p.SequenceNumber);
    }
    
    public static IEnumerable<CustomAttribute> GetCustomAttributes(this MetadataTable table, int parentToken)
    {
        ArgumentNullException.ThrowIfNull(table, nameof(table));

        var key = CustomAttribute.GetParentLookupKey(parentToken);
        // Returned in the lookup's own order, without sorting.
        return table.Lookup(key).OfType<CustomAttribute>();
    }
}
