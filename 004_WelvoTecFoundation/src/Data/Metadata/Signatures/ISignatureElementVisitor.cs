/*
 * Visitor over the element kinds of a metadata type signature, with one method per element class.
 * These cover value, primitive, class and pointer types, generic parameters of types and of
 * methods, and generic instances. They also cover single-dimensional zero-based arrays and general
 * arrays, by-reference types, function pointers and custom modifiers.
 */
namespace WelvoTec.Foundation.Data.Metadata.Signatures;

public interface ISignatureElementVisitor
{
    void VisitValueType(ValueTypeElement element);

    void VisitPrimitiveType(PrimitiveTypeElement element);

    void VisitPointerType(PointerTypeElement element);

    void VisitGenericTypeParameter(GenericTypeParameterElement element);

    void VisitGenericMethodParameter(GenericMethodParameterElement element);

    void VisitGenericTypeInstance(GenericTypeInstanceElement element);

    /// <summary>
    /// SZArray is the single-dimensional, zero-based array, kept apart from ArrayType, which
    /// carries rank and bounds.
    /// </summary>
    void VisitSZArrayType(SZArrayTypeElement element);

    void VisitArrayType(ArrayTypeElement element);

    void VisitByReferenceType(ByReferenceTypeElement element);

    void VisitClassType(ClassTypeElement element);

    void VisitFunctionPointerType(FunctionPointerTypeElement element);

    void VisitCustomModifier(CustomModifierElement element);
}
