using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.StringGeneration;

/// <summary>
/// Represents a signature element string context.
/// </summary>
public class SignatureElementStringContext
{
 /// <summary>
 /// Initializes a new instance of the <see cref="SignatureElementStringContext"/> class.
 /// </summary>
 /// <param name="genericTypeParameters">The generic type parameters.</param>
 /// <param name="genericMethodParameters">The generic method parameters.</param>
 public SignatureElementStringContext(IEnumerable<GenericParameter> genericTypeParameters, IEnumerable<GenericParameter> genericMethodParameters)
  : this(genericTypeParameters, genericMethodParameters, null)
 {
 }

 /// <summary>
 /// Initializes a new instance of the <see cref="SignatureElementStringContext"/> class.
 /// </summary>
 /// <param name="genericTypeParameters">The generic type parameters.</param>
 /// <param name="genericMethodParameters">The generic method parameters.</param>
 /// <param name="genericTypeInstanceArguments">The generic type instance arguments.</param>
 public SignatureElementStringContext(IEnumerable<GenericParameter> genericTypeParameters, IEnumerable<GenericParameter> genericMethodParameters, IEnumerable<SignatureElement>? genericTypeInstanceArguments)
 {
  ArgumentNullException.ThrowIfNull(genericTypeParameters);
  ArgumentNullException.ThrowIfNull(genericMethodParameters);

  // Both lists are copied to read-only lists so the visitors can look up generic parameters by
  // Index.
  GenericTypeParameters = genericTypeParameters.ToReadOnlyCollection();
  GenericMethodParameters = genericMethodParameters.ToReadOnlyCollection();

  // This may be null; the two-argument constructor always passes null.
  GenericTypeInstanceArguments = genericTypeInstanceArguments;
 }

 /// <summary>
 /// Gets the generic type parameters.
 /// </summary>
 public IReadOnlyList<GenericParameter> GenericTypeParameters { get; }

 /// <summary>
 /// Gets the generic method parameters.
 /// </summary>
 public IReadOnlyList<GenericParameter> GenericMethodParameters { get; }

 /// <summary>
 /// Gets the generic type instance arguments.
 /// </summary>
 public IEnumerable<SignatureElement>? GenericTypeInstanceArguments { get; }

 /// <summary>
 /// Sets the generic type instance arguments.
 /// </summary>
 /// <param name="arguments">The arguments.</param>
 /// <returns>A clone of this <see cref="SignatureElementStringContext"/> with the specified generic type instance arguments.</returns>
 public SignatureElementStringContext SetGenericTypeInstanceArguments(IEnumerable<SignatureElement> arguments)
 {
  // This returns a new context and leaves the current one unchanged, so a context already handed
  // to visitors keeps its own arguments. The parameter lists are reused as they are.
  return new SignatureElementStringContext(GenericTypeParameters, GenericMethodParameters, arguments);
 }
}
