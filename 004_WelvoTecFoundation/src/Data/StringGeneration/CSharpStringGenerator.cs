/*
 * Renders metadata types, signature elements and method definitions as C#-style text by overriding
 * the StringGenerator write hooks. Type names go through GetTypeKeyword so framework types come
 * out as keywords, and WriteTypeDefOrRef turns a nullable value type with one argument into the T?
 * form. Signature elements are written recursively through WriteSignatureElement, with each
 * override writing its own suffix after the inner type, such as [] or *. Method parameters are
 * written by StringHelper, which calls back into WriteMethodParameter for each one, and that
 * method decides the this, ref, out and params prefixes.
 */
using System.Reflection;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.StringGeneration;

[CLSCompliant(false)]
public class CSharpStringGenerator : StringGenerator
{
 /// <summary>
 /// Initializes a new instance of the <see cref="CSharpStringGenerator"/> class.
 /// </summary>
 public CSharpStringGenerator()
 {
 }

 /// <summary>
 /// Writes generic arguments.
 /// </summary>
 /// <typeparam name="TTypeArgument">The type of the type argument.</typeparam>
 /// <param name="typeArguments">The type arguments.</param>
 /// <param name="writeTypeArgument">The action used to write a type argument.</param>
 private void WriteGenericArguments<TTypeArgument>(IEnumerable<TTypeArgument> typeArguments, Action<TTypeArgument> writeTypeArgument)
 {
  // Generic type arguments and generic method arguments both use this one helper, so their
  // angle-bracket lists look the same in either place; StringHelper receives this generator so it
  // can write into it.
  StringHelper.WriteGenericArguments(this, typeArguments, writeTypeArgument, "<", ", ", ">");
 }

 /// <inheritdoc/>
 protected override void WriteNestedTypeSeparator()
 {
  // Nested types are joined with a dot, the same character WriteTypeMethodSeparator puts between a
  // type and its method.
  Write('.');
 }

 /// <inheritdoc/>
 protected override string? GetTypeKeyword(ITypeDefOrRef type)
 {
  ArgumentNullException.ThrowIfNull(type);

  // Matching is on the full raw name, so only these exact System names get a keyword; any other
  // type, including System.IntPtr, yields null, which means no keyword applies.
  return type.RawName switch
  {
   "System.Void" => "void",
   "System.Boolean" => "bool",
   "System.Byte" => "byte",
   "System.SByte" => "sbyte",
   "System.Char" => "char",
   "System.Decimal" => "decimal",
   "System.Double" => "double",
   "System.Single" => "float",
   "System.Int32" => "int",
   "System.UInt32" => "uint",
   "System.Int64" => "long",
   "System.UInt64" => "ulong",
   "System.Object" => "object",
   "System.Int16" => "short",
   "System.UInt16" => "ushort",
   "System.String" => "string",
   _ => default(string?),
  };
 }

 /// <inheritdoc/>
 protected override void WriteGenericTypeArguments<TTypeArgument>(IEnumerable<TTypeArgument> typeArguments, Action<TTypeArgument> writeTypeArgument)
 {
  ArgumentNullException.ThrowIfNull(typeArguments);
  ArgumentNullException.ThrowIfNull(writeTypeArgument);

  WriteGenericArguments(typeArguments, writeTypeArgument);
 }

 /// <inheritdoc/>
 protected override void WriteTypeDefOrRef<TTypeArgument>(ITypeDefOrRef type, bool useTypeKeywords, IEnumerable<TTypeArgument> typeArguments, Action<TTypeArgument> writeTypeArgument)
 {
  ArgumentNullException.ThrowIfNull(type);
  ArgumentNullException.ThrowIfNull(typeArguments);
  ArgumentNullException.ThrowIfNull(writeTypeArgument);

  // With keywords enabled, a nullable value type with exactly one argument is written as that
  // argument followed by ?, so an Int32 argument gives int?. Count() and First() each enumerate
  // typeArguments.
  if (useTypeKeywords && StringHelper.IsNullableValueType(type) && typeArguments.Count() == 1)
  {
   writeTypeArgument(typeArguments.First());

   Write('?');

   // Returning here keeps the base writer from also writing this type.
   return;
  }

  // Every other case, including nullable types when keywords are off or the argument count is not
  // one, is left to the base implementation.
  base.WriteTypeDefOrRef(type, useTypeKeywords, typeArguments, writeTypeArgument);
 }

 /// <inheritdoc/>
 protected internal override void WriteArrayType(SignatureElementStringContext context, ArrayTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  WriteSignatureElement(context, element.ElementType);

  Write('[');

  // Rank n gets n - 1 commas: rank 3 runs i = 1 and 2 and writes [,,], while rank 1, or any rank
  // below 2, writes [].
  for (var i = 1; i < element.Rank; i++)
  {
   Write(',');
  }

  Write(']');
 }

 /// <inheritdoc/>
 protected internal override void WriteByReferenceType(SignatureElementStringContext context, ByReferenceTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // Only the referenced type is written here; WriteMethodParameter adds the ref or out keyword
  // when the element belongs to a parameter.
  WriteSignatureElement(context, element.Type);
 }

 /// <inheritdoc/>
 protected internal override void WriteFunctionPointerType(SignatureElementStringContext context, FunctionPointerTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // The function pointer's own signature is not read; the literal FnPtr is written for every such
  // element.
  Write("FnPtr");
 }

 /// <inheritdoc/>
 protected internal override void WriteGenericMethodParameter(SignatureElementStringContext context, GenericMethodParameterElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // element.Index is a position in the context's method parameter list, so the context must hold
  // the generic parameters of the method being written, at least Index + 1 of them.
  var parameter = context.GenericMethodParameters[element.Index];
  Write(parameter.Name);
 }

 /// <inheritdoc/>
 protected internal override void WriteGenericTypeParameter(SignatureElementStringContext context, GenericTypeParameterElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // Type parameters are looked up the same way in the type list and written by plain name, with no
  // prefix.
  var parameter = context.GenericTypeParameters[element.Index];
  Write(parameter.Name);
 }

 /// <inheritdoc/>
 protected internal override void WritePointerType(SignatureElementStringContext context, PointerTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  WriteSignatureElement(context, element.Type);
  Write('*');
 }

 /// <inheritdoc/>
 protected internal override void WritePrimitiveType(SignatureElementStringContext context, PrimitiveTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // Unlike GetTypeKeyword, this table also covers IntPtr, UIntPtr and TypedReference, writing them
  // by type name; a type code outside the table throws ArgumentException.
  var keyword = element.TypeCode switch
  {
   System.Reflection.Metadata.PrimitiveTypeCode.Void => "void",
   System.Reflection.Metadata.PrimitiveTypeCode.Boolean => "bool",
   System.Reflection.Metadata.PrimitiveTypeCode.Char => "char",
   System.Reflection.Metadata.PrimitiveTypeCode.Byte => "byte",
   System.Reflection.Metadata.PrimitiveTypeCode.SByte => "sbyte",
   System.Reflection.Metadata.PrimitiveTypeCode.UInt16 => "ushort",
   System.Reflection.Metadata.PrimitiveTypeCode.Int16 => "short",
   System.Reflection.Metadata.PrimitiveTypeCode.UInt32 => "uint",
   System.Reflection.Metadata.PrimitiveTypeCode.Int32 => "int",
   System.Reflection.Metadata.PrimitiveTypeCode.UInt64 => "ulong",
   System.Reflection.Metadata.PrimitiveTypeCode.Int64 => "long",
   System.Reflection.Metadata.PrimitiveTypeCode.Single => "float",
   System.Reflection.Metadata.PrimitiveTypeCode.Double => "double",
   System.Reflection.Metadata.PrimitiveTypeCode.String => "string",
   System.Reflection.Metadata.PrimitiveTypeCode.Object => "object",
   System.Reflection.Metadata.PrimitiveTypeCode.IntPtr => "IntPtr",
   System.Reflection.Metadata.PrimitiveTypeCode.UIntPtr => "UIntPtr",
   System.Reflection.Metadata.PrimitiveTypeCode.TypedReference => "TypedReference",
   _ => throw new ArgumentException($"Element has invalid primitive type code '{element.TypeCode}'.", nameof(element)),
  };

  Write(keyword);
 }

 /// <inheritdoc/>
 protected internal override void WriteSZArrayType(SignatureElementStringContext context, SZArrayTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  WriteSignatureElement(context, element.ElementType);
  Write("[]");
 }

 /// <inheritdoc/>
 protected override void WriteTypeMethodSeparator()
 {
  Write('.');
 }

 /// <inheritdoc/>
 protected override void WriteMethodName(MethodDefinition methodDefinition)
 {
  ArgumentNullException.ThrowIfNull(methodDefinition);

  // Only special-name methods called .ctor or .cctor are renamed, so both instance and static
  // constructors print as the declaring type's name; the null-forgiving operator assumes a
  // declaring type is present.
  if (methodDefinition.Attributes.HasFlag(MethodAttributes.SpecialName))
  {
   var name = methodDefinition.Name;
   switch (name)
   {
    case ".cctor":
    case ".ctor":
    {
     Write(methodDefinition.DeclaringType!.Name);
     return;
    }
   }
  }

  // Ordinary methods, and special-name methods such as property accessors, keep the base naming.
  base.WriteMethodName(methodDefinition);
 }

 /// <inheritdoc/>
 protected override void WriteGenericMethodArguments<TTypeArgument>(IEnumerable<TTypeArgument> typeArguments, Action<TTypeArgument> writeTypeArgument)
 {
  ArgumentNullException.ThrowIfNull(typeArguments);
  ArgumentNullException.ThrowIfNull(writeTypeArgument);

  WriteGenericArguments(typeArguments, writeTypeArgument);
 }

 /// <inheritdoc/>
 protected override void WriteMethodParameters(MethodDefinition methodDefinition)
 {
  ArgumentNullException.ThrowIfNull(methodDefinition);

  // StringHelper supplies each parameter's metadata row, signature element, context and position,
  // plus the bracket and separator strings; pair.Parameter can be null, which WriteMethodParameter
  // checks before every use.
  StringHelper.WriteMethodParameters(this, methodDefinition, (pair, context) =>
  {
   WriteMethodParameter(methodDefinition, pair.Parameter, pair.Signature, context, pair.Index);
  },
  "(",
  ", ",
  ")");
 }

 private void WriteMethodParameter(MethodDefinition methodDefinition, Parameter? parameter, SignatureElement signature, SignatureElementStringContext signatureContext, int index)
 {
  // The extension this goes only on the first parameter, and is chosen by the method carrying
  // ExtensionAttribute rather than by the parameter itself.
  if (index == 0 && methodDefinition.CustomAttributes.Find("System.Runtime.CompilerServices.ExtensionAttribute").Any())
  {
   Write("this ");
  }

  // A by-ref signature becomes out only when the parameter row exists and has the Out flag;
  // otherwise, including a null parameter, it becomes ref.
  if (signature is ByReferenceTypeElement)
  {
   if (parameter is not null && parameter.Attributes.HasFlag(ParameterAttributes.Out))
   {
    Write("out ");
   }
   else
   {
    Write("ref ");
   }
  }

  if (parameter is not null && parameter.CustomAttributes.Find("System.ParamArrayAttribute").Any())
  {
   Write("params ");
  }

  // Prefix order is this, ref or out, params, then the type, then the name; an Out by-ref Int32
  // parameter named value writes out int value.
  WriteSignatureElement(signatureContext, signature);

  // A null or empty name leaves the type alone, with no trailing space.
  if (parameter is not null && !string.IsNullOrEmpty(parameter.Name))
  {
   Write(' ');
   Write(parameter.Name);
  }
 }
}
