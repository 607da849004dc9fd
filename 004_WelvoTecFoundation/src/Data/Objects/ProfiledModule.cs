using System;
using System.Diagnostics.CodeAnalysis;
using WelvoTec.Foundation.Data.Metadata;

namespace WelvoTec.Foundation.Data.Objects;

/// <summary>
/// Represents a profiled module.
/// </summary>
public class ProfiledModule : ProfilerObject
{
    private readonly int? assemblyDefinitionToken;
    private AssemblyDefinition assemblyDefinition;

    /// <summary>
    /// Keyed by method definition token; a duplicate token throws when a method is added.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<int, ProfiledMethod> methods =
        new System.Collections.Generic.Dictionary<int, ProfiledMethod>();

    /// <summary>
    /// Gets the metadata.
    /// </summary>
    /// <value>A <see cref="MetadataTable"/> instance.</value>
    public MetadataTable Metadata { get; }

    /// <summary>
    /// Initializes a new <see cref="ProfiledModule"/> instance.
    /// </summary>
    /// <param name="id">The <see cref="Module.Id"/> of the module.</param>
    /// <param name="assemblyDefinitionToken">The token of the assembly definition.</param>
    public ProfiledModule(long id, int? assemblyDefinitionToken)
        : base(id)
    {
        this.assemblyDefinitionToken = assemblyDefinitionToken;

        // Metadata exists from construction, so it can be loaded before Attach.
        Metadata = new MetadataTable(this);
    }

    /// <summary>
    /// Gets the assembly definition.
    /// </summary>
    /// <value>An <see cref="AssemblyDefinition"/> instance or <see langword="null"/> if this module is not an assembly.</value>
    /// <exception cref="InvalidOperationException">An attempt was made to access this property before the object was attached to a <see cref="IProfilerObjectCache"/>.</exception>
    public AssemblyDefinition AssemblyDefinition
    {
        get
        {
            ThrowIfNotAttached();

            return assemblyDefinition;
        }
    }

    /// <summary>
    /// Attaches the object so it can be used.
    /// </summary>
    /// <param name="cache">A <see cref="IProfilerObjectCache"/> containing profiled objects.</param>
    /// <exception cref="ArgumentNullException"><paramref name="cache"/> is <see langword="null"/>.</exception>
    /// <exception cref="InvalidOperationException">This object is already attached.</exception>
    public override void Attach(IProfilerObjectCache cache)
    {
        ArgumentNullException.ThrowIfNull(cache);

        base.Attach(cache);

        // A null token means the module has no assembly definition, and the property stays null.
        if (assemblyDefinitionToken != null)
        {
            assemblyDefinition = (AssemblyDefinition)Metadata[assemblyDefinitionToken.Value];
        }
    }

    internal void AttachMethod(ProfiledMethod method)
    {
        ArgumentNullException.ThrowIfNull(method);

        // Called from ProfiledMethod.Attach, which must already be attached to read its token.
        methods.Add(method.MethodDefinition.Token, method);
    }

    /// <summary>
    /// Returns a value indicating whether the specified profiled method exists in this module.
    /// </summary>
    /// <param name="methodDefinitionToken">The token of the method definition.</param>
    /// <param name="method">Returns the <see cref="ProfiledMethod"/> or <see langword="null"/> if the method cannot be found.</param>
    /// <returns><see langword="true"/> if the profiled method exists in this module; otherwise, <see langword="false"/>.</returns>
    public bool TryGetMethod(int methodDefinitionToken, [NotNullWhen(true)] out ProfiledMethod method)
    {
        // Locked with the cache because methods are added while other threads may look them up.
        lock (Cache.SyncRoot)
        {
            return methods.TryGetValue(methodDefinitionToken, out method);
        }
    }
}
