using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data.Metadata;

namespace WelvoTec.Foundation.Data.Objects;

/// <summary>
/// Represents a profiled type.
/// </summary>
public class ProfiledType : ProfilerObject
{
    private readonly long? baseTypeId;
    private readonly long moduleId;
    private readonly int typeDefinitionToken;
    private ProfiledType baseType;
    private TypeDefinition typeDefinition;

    /// <summary>
    /// Initializes a new <see cref="ProfiledType"/> instance.
    /// </summary>
    /// <param name="id">The identifier of the type.</param>
    /// <param name="baseTypeId">The identifier of the base type or <see langword="null"/> if the type has no base type.</param>
    /// <param name="moduleId">The <see cref="ProfiledModule.Id"/> of the module containing the type.</param>
    /// <param name="typeDefinitionToken">The token of the type definition.</param>
    public ProfiledType(long id, long? baseTypeId, long moduleId, int typeDefinitionToken)
        : base(id)
    {
        this.baseTypeId = baseTypeId;
        this.moduleId = moduleId;
        this.typeDefinitionToken = typeDefinitionToken;
    }

    /// <summary>
    /// Gets the module that contains this type.
    /// </summary>
    /// <value>A <see cref="ProfiledModule"/> instance.</value>
    /// <exception cref="InvalidOperationException">An attempt was made to access this property before the object was attached to a <see cref="IProfilerObjectCache"/>.</exception>
    public ProfiledModule Module => TypeDefinition.Module;

    /// <summary>
    /// Gets the base type of this type.
    /// </summary>
    /// <value>A <see cref="ProfiledType"/> instance.</value>
    /// <exception cref="InvalidOperationException">An attempt was made to access this property before the object was attached to a <see cref="IProfilerObjectCache"/>.</exception>
    public ProfiledType BaseType
    {
        get
        {
            ThrowIfNotAttached();

            return baseType;
        }
    }

    /// <summary>
    /// Gets the type definition of the type.
    /// </summary>
    /// <value>A <see cref="TypeDefinition"/> instance.</value>
    /// <exception cref="InvalidOperationException">An attempt was made to access this property before the object was attached to a <see cref="IProfilerObjectCache"/>.</exception>
    public TypeDefinition TypeDefinition
    {
        get
        {
            ThrowIfNotAttached();

            return typeDefinition;
        }
    }

    /// <summary>
    /// Attaches the object so it can be used.
    /// </summary>
    /// <param name="cache">A <see cref="IProfilerObjectCache"/> containing profiled objects.</param>
    /// <exception cref="ArgumentNullException"><paramref name="cache"/> is <see langword="null"/>.</exception>
    /// <exception cref="InvalidOperationException">This method is called more than once.</exception>
    public override void Attach(IProfilerObjectCache cache)
    {
        ArgumentNullException.ThrowIfNull(cache);

        base.Attach(cache);

        // A null base type ID leaves BaseType null, which ends GetBaseTypes.
        if (baseTypeId != null)
        {
            // The base type is looked up in the cache but not attached here; it must be attached
            // separately before its BaseType is read.
            baseType = cache.Types[baseTypeId.Value];
        }

        ProfiledModule module = cache.Modules[moduleId];
        // The cast throws if the token does not name a type definition.
        typeDefinition = (TypeDefinition)module.Metadata[typeDefinitionToken];
    }

    /// <summary>
    /// Returns a sequence of base types.
    /// </summary>
    /// <returns>An enumerable of <see cref="ProfiledType"/>.</returns>
    public IEnumerable<ProfiledType> GetBaseTypes()
    {
        // Starts at the base type, so this type itself is not included.
        ProfiledType type = BaseType;

        while (type != null)
        {
            yield return type;

            type = type.BaseType;
        }
    }

    /// <summary>
    /// Returns a <see cref="bool"/> indicating whether this type is an enum.
    /// </summary>
    /// <returns><see langword="true"/> if this type is an enum; otherwise, <see langword="false"/>.</returns>
    public bool IsEnum => GetBaseTypes().Any(t => t.TypeDefinition.RawName == "System.Enum");

    /// <summary>
    /// Returns a <see cref="bool"/> indicating whether this type is a value type.
    /// </summary>
    /// <returns><see langword="true"/> if this type is a value type; otherwise, <see langword="false"/>.</returns>
    public bool IsValueType => GetBaseTypes().Any(t => t.TypeDefinition.RawName == "System.ValueType");
}
