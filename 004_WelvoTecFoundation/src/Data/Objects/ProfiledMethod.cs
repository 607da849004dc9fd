using System;
using WelvoTec.Foundation.Data.Metadata;

namespace WelvoTec.Foundation.Data.Objects;

/// <summary>
/// Represents a profiled method.
/// </summary>
public class ProfiledMethod : ProfilerObject
{
    private readonly long declaringTypeId;
    private readonly long moduleId;
    private readonly int methodDefinitionToken;
    private ProfiledType declaringType;
    private MethodDefinition methodDefinition;

    /// <summary>
    /// Initializes a new <see cref="ProfiledMethod"/> instance.
    /// </summary>
    /// <param name="id">The <see cref="Method.Id"/> of the method.</param>
    /// <param name="declaringTypeId">The <see cref="Method.DeclaringTypeId"/> of the method.</param>
    /// <param name="moduleId">The <see cref="ProfiledModule.Id"/> of the module containing the method.</param>
    /// <param name="methodDefinitionToken">The token of the method definition.</param>
    public ProfiledMethod(long id, long declaringTypeId, long moduleId, int methodDefinitionToken)
        : base(id)
    {
        // Only IDs and tokens are kept until Attach; the linked objects are resolved then.
        this.declaringTypeId = declaringTypeId;
        this.moduleId = moduleId;
        this.methodDefinitionToken = methodDefinitionToken;
    }

    /// <summary>
    /// Gets the module that contains this method.
    /// </summary>
    /// <value>A <see cref="ProfiledModule"/> instance.</value>
    /// <exception cref="InvalidOperationException">An attempt was made to access this property before the object was attached to a <see cref="IProfilerObjectCache"/>.</exception>
    public ProfiledModule Module => MethodDefinition.Module;

    /// <summary>
    /// Gets the declaring type of the method.
    /// </summary>
    /// <value>A <see cref="ProfiledType"/> instance.</value>
    /// <exception cref="InvalidOperationException">An attempt was made to access this property before the object was attached to a <see cref="IProfilerObjectCache"/>.</exception>
    public ProfiledType DeclaringType
    {
        get
        {
            ThrowIfNotAttached();

            return declaringType;
        }
    }

    /// <summary>
    /// Gets the method definition of the method.
    /// </summary>
    /// <value>A <see cref="MethodDefinition"/> instance.</value>
    /// <exception cref="InvalidOperationException">An attempt was made to access this property before the object was attached to a <see cref="IProfilerObjectCache"/>.</exception>
    public MethodDefinition MethodDefinition
    {
        get
        {
            ThrowIfNotAttached();

            return methodDefinition;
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

        // The base call runs first so a second Attach throws before any lookups or registration.
        base.Attach(cache);

        // The cache must already hold the declaring type and module, or the lookup fails.
        declaringType = cache.Types[declaringTypeId];
        ProfiledModule module = cache.Modules[moduleId];
        // The token must name a method definition in this module's metadata, or the cast throws.
        methodDefinition = (MethodDefinition)module.Metadata[methodDefinitionToken];
        // Registered last because AttachMethod reads MethodDefinition, which is only set and
        // reachable after attaching.
        module.AttachMethod(this);
    }
}
