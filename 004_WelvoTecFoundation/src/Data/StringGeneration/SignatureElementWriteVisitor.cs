/*
 * Routes each kind of signature element to the matching write method on a StringGenerator, passing
 * the context the visitor was built with on every call. Each Visit method is a single forwarding
 * call, so the text for an element depends entirely on which generator subclass is supplied, such
 * as the C# or F# one. The context is fixed for the visitor's lifetime, so writing with a
 * different context, such as one returned by SetGenericTypeInstanceArguments, needs a new visitor.
 */
using WelvoTec.Foundation.Data.Metadata.Signatures;

namespace WelvoTec.Foundation.Data.StringGeneration;

/// <summary>
/// Represents a signature element write visitor.
/// </summary>
internal class SignatureElementWriteVisitor : ISignatureElementVisitor
{
 /// <summary>
 /// Gets the string generator.
 /// </summary>
 public StringGenerator StringGenerator { get; }

 /// <summary>
 /// Gets the context.
 /// </summary>
 public SignatureElementStringContext Context { get; }

 /// <summary>
 /// Initializes a new instance of the <see cref="SignatureElementWriteVisitor"/> class.
 /// </summary>
 /// <param name="stringGenerator">The string generator.</param>
 /// <param name="context">The context.</param>
 public SignatureElementWriteVisitor(StringGenerator stringGenerator, SignatureElementStringContext context)
 {
  // Both arguments are checked here, so the Visit methods can use StringGenerator and Context
  // without further null checks.
  StringGenerator = stringGenerator ?? throw new ArgumentNullException(nameof(stringGenerator));
  Context = context ?? throw new ArgumentNullException(nameof(context));
 }

 /// <inheritdoc/>
 public void VisitValueType(ValueTypeElement element)
 {
  // Neither CSharpStringGenerator nor FSharpStringGenerator overrides WriteValueType,
  // WriteClassType, WriteGenericTypeInstance or WriteCustomModifier, so those element kinds are
  // written by StringGenerator's own implementation.
  StringGenerator.WriteValueType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitPrimitiveType(PrimitiveTypeElement element)
 {
  StringGenerator.WritePrimitiveType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitPointerType(PointerTypeElement element)
 {
  StringGenerator.WritePointerType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitGenericTypeParameter(GenericTypeParameterElement element)
 {
  StringGenerator.WriteGenericTypeParameter(Context, element);
 }

 /// <inheritdoc/>
 public void VisitGenericMethodParameter(GenericMethodParameterElement element)
 {
  StringGenerator.WriteGenericMethodParameter(Context, element);
 }

 /// <inheritdoc/>
 public void VisitGenericTypeInstance(GenericTypeInstanceElement element)
 {
  StringGenerator.WriteGenericTypeInstance(Context, element);
 }

 /// <inheritdoc/>
 public void VisitSZArrayType(SZArrayTypeElement element)
 {
  StringGenerator.WriteSZArrayType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitArrayType(ArrayTypeElement element)
 {
  StringGenerator.WriteArrayType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitByReferenceType(ByReferenceTypeElement element)
 {
  // Every by-ref element reaches the generator's by-ref writer here; in both the C# and F#
  // generators that writer writes only the inner type.
  StringGenerator.WriteByReferenceType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitClassType(ClassTypeElement element)
 {
  StringGenerator.WriteClassType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitFunctionPointerType(FunctionPointerTypeElement element)
 {
  StringGenerator.WriteFunctionPointerType(Context, element);
 }

 /// <inheritdoc/>
 public void VisitCustomModifier(CustomModifierElement element)
 {
  StringGenerator.WriteCustomModifier(Context, element);
 }
}
