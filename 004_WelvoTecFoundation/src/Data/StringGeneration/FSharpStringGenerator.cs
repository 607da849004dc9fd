/*
 * Renders metadata types, signature elements and method definitions as F#-style text through the
 * same StringGenerator hooks. GetTypeKeyword maps framework types to F# abbreviations, pointers
 * become nativeptr<...>, and every generic parameter, whether reached from a signature or through
 * WriteGenericParameter, gets a leading apostrophe from WriteGenericParameterName. Method
 * parameters are produced by StringHelper calling back into WriteMethodParameter, which writes
 * them in name: type order and wraps by-ref types in byref<...>. Instance constructors are written
 * as new.
 */
using System.Reflection;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.StringGeneration;

[CLSCompliant(false)]
public class FSharpStringGenerator : StringGenerator
{
 /// <summary>
 /// Initializes a new instance of the <see cref="FSharpStringGenerator"/> class.
 /// </summary>
 public FSharpStringGenerator()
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
  // Angle brackets with comma separators serve both generic type arguments and generic method
  // arguments.
  StringHelper.WriteGenericArguments(this, typeArguments, writeTypeArgument, "<", ", ", ">");
 }

 /// <inheritdoc/>
 protected override void WriteNestedTypeSeparator()
 {
  Write('.');
 }

 /// <inheritdoc/>
 protected override string? GetTypeKeyword(ITypeDefOrRef type)
 {
  ArgumentNullException.ThrowIfNull(type);

  // The F# names differ from C#: Double maps to float and Single to float32, IntPtr and UIntPtr
  // get nativeint and unativeint, and BigInteger and the open generic IEnumerable`1 also get
  // keywords; any other raw name returns null.
  return type.RawName switch
  {
   "System.Object" => "obj",
   "System.Boolean" => "bool",
   "System.Byte" => "byte",
   "System.SByte" => "sbyte",
   "System.Int16" => "int16",
   "System.UInt16" => "uint16",
   "System.Int32" => "int",
   "System.UInt32" => "uint32",
   "System.Int64" => "int64",
   "System.UInt64" => "uint64",
   "System.IntPtr" => "nativeint",
   "System.UIntPtr" => "unativeint",
   "System.Char" => "char",
   "System.String" => "string",
   "System.Decimal" => "decimal",
   "System.Void" => "void",
   "System.Single" => "float32",
   "System.Double" => "float",
   "System.Numerics.BigInteger" => "bigint",
   "System.Collections.Generic.IEnumerable`1" => "seq",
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
 protected internal override void WriteArrayType(SignatureElementStringContext context, ArrayTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  WriteSignatureElement(context, element.ElementType);

  Write('[');

  // Rank n gets n - 1 commas: rank 2 writes [,], and rank 1 or lower writes [].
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

  // Only the inner type is written here; WriteMethodParameter adds the byref<...> wrapper for
  // parameters.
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

  // element.Index is a position in the context's method parameter list, so a parameter named T
  // found there is written as 'T.
  var parameter = context.GenericMethodParameters[element.Index];
  WriteGenericParameterName(parameter);
 }

 /// <inheritdoc/>
 protected internal override void WriteGenericTypeParameter(SignatureElementStringContext context, GenericTypeParameterElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // Type parameters come from the context's type list and get the same apostrophe form as method
  // parameters.
  var parameter = context.GenericTypeParameters[element.Index];
  WriteGenericParameterName(parameter);
 }

 /// <inheritdoc/>
 protected internal override void WritePointerType(SignatureElementStringContext context, PointerTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // The pointed-to type is written inside nativeptr<...>, so a pointer to Int32 gives
  // nativeptr<int>.
  Write("nativeptr<");
  WriteSignatureElement(context, element.Type);
  Write('>');
 }

 /// <inheritdoc/>
 protected internal override void WritePrimitiveType(SignatureElementStringContext context, PrimitiveTypeElement element)
 {
  ArgumentNullException.ThrowIfNull(context);
  ArgumentNullException.ThrowIfNull(element);

  // This table matches GetTypeKeyword for the shared types, writes TypedReference by type name,
  // and throws ArgumentException for any other type code.
  var keyword = element.TypeCode switch
  {
   System.Reflection.Metadata.PrimitiveTypeCode.Void => "void",
   System.Reflection.Metadata.PrimitiveTypeCode.Boolean => "bool",
   System.Reflection.Metadata.PrimitiveTypeCode.Char => "char",
   System.Reflection.Metadata.PrimitiveTypeCode.Byte => "byte",
   System.Reflection.Metadata.PrimitiveTypeCode.SByte => "sbyte",
   System.Reflection.Metadata.PrimitiveTypeCode.UInt16 => "uint16",
   System.Reflection.Metadata.PrimitiveTypeCode.Int16 => "int16",
   System.Reflection.Metadata.PrimitiveTypeCode.UInt32 => "uint32",
   System.Reflection.Metadata.PrimitiveTypeCode.Int32 => "int",
   System.Reflection.Metadata.PrimitiveTypeCode.UInt64 => "uint64",
   System.Reflection.Metadata.PrimitiveTypeCode.Int64 => "int64",
   System.Reflection.Metadata.PrimitiveTypeCode.Single => "float32",
   System.Reflection.Metadata.PrimitiveTypeCode.Double => "float",
   System.Reflection.Metadata.PrimitiveTypeCode.String => "string",
   System.Reflection.Metadata.PrimitiveTypeCode.Object => "obj",
   System.Reflection.Metadata.PrimitiveTypeCode.IntPtr => "nativeint",
   System.Reflection.Metadata.PrimitiveTypeCode.UIntPtr => "unativeint",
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

  // Only a special-name .ctor becomes new; a static .cctor does not match here and falls through
  // to the base writer.
  if (methodDefinition.Attributes.HasFlag(MethodAttributes.SpecialName) && methodDefinition.Name == ".ctor")
  {
   Write("new");
  }
  else if (string.Equals(methodDefinition.Name, "new", StringComparison.Ordinal))
  {
   // An ordinary method called new is wrapped in double backticks as ``new``, the F# form for
   // using a keyword as an identifier.
   Write("``");
   Write(methodDefinition.Name);
   Write("``");
  }
  else
  {
   base.WriteMethodName(methodDefinition);
  }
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

  // StringHelper supplies each parameter's metadata row, signature element, context and position;
  // pair.Parameter can be null, which WriteMethodParameter checks before every use.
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
  // Parameters are written as an optional attribute, then the name and a colon, then the type; a
  // params string array named args gives [<ParamArray>] args: string[].
  if (parameter is not null && parameter.CustomAttributes.Find("System.ParamArrayAttribute").Any())
  {
   Write("[<ParamArray>] ");
  }

  // A null parameter row or an empty name drops the name prefix and writes only the type.
  if (parameter is not null && !string.IsNullOrEmpty(parameter.Name))
  {
   Write(parameter.Name);
   Write(": ");
  }

  // The by-ref element is wrapped in byref<...>, and WriteByReferenceType in this class writes
  // only the inner type, so a by-ref Int32 named value gives value: byref<int>.
  if (signature is ByReferenceTypeElement)
  {
   Write("byref<");
   WriteSignatureElement(signatureContext, signature);
   Write('>');
  }
  else
  {
   WriteSignatureElement(signatureContext, signature);
  }
 }

 /// <inheritdoc/>
 protected override void WriteGenericParameter(GenericParameter genericParameter)
 {
  // Generic parameters written outside signatures get the same apostrophe form as those inside
  // them.
  ArgumentNullException.ThrowIfNull(genericParameter);

  WriteGenericParameterName(genericParameter);
 }

 private void WriteGenericParameterName(GenericParameter genericParameter)
 {
  // The apostrophe marks an F# type variable, so a parameter named T prints as 'T.
  Write('\'');
  Write(genericParameter.Name);
 }
}
