/*
 * Renders metadata as Visual Basic style text by overriding the write hooks of the base generator,
 * which calls them while one of its public Format methods collects output in a shared builder.
 * Generic argument lists become "(Of A, B)", nesting and type-to-method joins use '.', and arrays
 * use parentheses with commas for extra dimensions. Named types are replaced by keywords only when
 * the caller asks for keywords, and a single-argument System.Nullable`1 becomes "T?". Method
 * parameters go through the StringHelper extension, which writes each one as optional ByRef and
 * ParamArray prefixes, the name, then "As" and the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using MethodDefinition = WelvoTec.Foundation.Data.Metadata.MethodDefinition;
using Parameter = WelvoTec.Foundation.Data.Metadata.Parameter;

namespace WelvoTec.Foundation.Data.StringGeneration;

/// <summary>
///     Provides the ability to generate textual representations of metadata items using a syntax identical to that of
///     Visual Basic.
/// </summary>
public class VisualBasicStringGenerator : StringGenerator
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="VisualBasicStringGenerator" /> class.
    /// </summary>
    public VisualBasicStringGenerator( ) { }

    /// <summary>
    ///     Writes a block of generic arguments.
    /// </summary>
    /// <typeparam name="TTypeArgument">The type of the generic argument values.</typeparam>
    /// <param name="typeArguments">An enumeration of the generic argument values.</param>
    /// <param name="writeTypeArgument">A delegate used to write the generic argument values.</param>
    private void WriteGenericArguments<TTypeArgument>( IEnumerable<TTypeArgument> typeArguments,
        Action<TTypeArgument> writeTypeArgument )
    {
        // Passing this with the three extra strings binds to the StringHelper extension rather
        // than this private overload. An empty sequence writes nothing, so non-generic names get
        // no "(Of )", while arguments A and B give "(Of A, B)".
        this.WriteGenericArguments( typeArguments, writeTypeArgument, "(Of ", ", ", ")" );
    }

    /// <inheritdoc />
    protected override void WriteNestedTypeSeparator( )
    {
        // Placed between an enclosing type and its nested type, so Inner nested in Outer prints as
        // "Outer.Inner".
        Write( '.' );
    }

    /// <inheritdoc />
    protected override string GetTypeKeyword( ITypeDefOrRef type )
    {
        ArgumentNullException.ThrowIfNull( type, nameof( type ) );

        // Matches the full raw name exactly, so "System.Int32" becomes "Integer". Any unlisted
        // name returns null, and the base then writes type.Name instead.
        return type.RawName switch
        {
            "System.Boolean" => "Boolean",
            "System.Byte" => "Byte",
            "System.SByte" => "SByte",
            "System.Char" => "Char",
            "System.Decimal" => "Decimal",
            "System.Double" => "Double",
            "System.Single" => "Single",
            "System.Int32" => "Integer",
            "System.UInt32" => "UInteger",
            "System.Int64" => "Long",
            "System.UInt64" => "ULong",
            "System.Object" => "Object",
            "System.Int16" => "Short",
            "System.UInt16" => "UShort",
            "System.String" => "String",
            "System.DateTime" => "Date",
            _ => null
        };
    }

    /// <inheritdoc />
    protected override void WriteGenericTypeArguments<TTypeArgument>( IEnumerable<TTypeArgument> typeArguments,
        Action<TTypeArgument> writeTypeArgument )
    {
        ArgumentNullException.ThrowIfNull( typeArguments, nameof( typeArguments ) );
        ArgumentNullException.ThrowIfNull( writeTypeArgument, nameof( writeTypeArgument ) );

        // Shares the "(Of ...)" block with WriteGenericMethodArguments, so type and method
        // argument lists look the same.
        WriteGenericArguments( typeArguments, writeTypeArgument );
    }


    /// <inheritdoc />
    protected override void WriteTypeDefOrRef<TTypeArgument>( ITypeDefOrRef type, bool useTypeKeywords,
        IEnumerable<TTypeArgument> typeArguments, Action<TTypeArgument> writeTypeArgument )
    {
        ArgumentNullException.ThrowIfNull( type, nameof( type ) );
        ArgumentNullException.ThrowIfNull( typeArguments, nameof( typeArguments ) );
        ArgumentNullException.ThrowIfNull( writeTypeArgument, nameof( writeTypeArgument ) );

        // Applies only when keywords are wanted, the type is the top-level System.Nullable`1 with
        // arity 1, and exactly one argument is supplied. For example, Nullable with an Integer
        // argument becomes "Integer?". Count() and First() each enumerate typeArguments
        // separately.
        if ( useTypeKeywords &&
             StringHelper.IsNullableValueType( type ) && typeArguments.Count( ) == 1 ) {
            writeTypeArgument( typeArguments.First( ) );
            Write( '?' );
        } else {
            // The base writer emits enclosing types first and slices the argument list, so each
            // nesting level receives only its own arguments.
            base.WriteTypeDefOrRef( type, useTypeKeywords, typeArguments, writeTypeArgument );
        }
    }


    /// <inheritdoc />
    protected internal override void WriteArrayType( SignatureElementStringContext context,
        ArrayTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // The element type is written first, and the dimension marker follows it, as in
        // "Integer(,)".
        WriteSignatureElement( context, element.ElementType );

        Write( '(' );
        // Writes Rank - 1 commas, so rank 1 gives "()" and rank 3 gives "(,,)". A rank of 0 or
        // less also gives "()".
        for ( int i = 1;
              i < element.Rank;
              i++ )
            Write( ',' );
        Write( ')' );
    }

    /// <inheritdoc />
    protected internal override void WriteByReferenceType( SignatureElementStringContext context,
        ByReferenceTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // No marker is written for the by-reference wrapper here. WriteMethodParameter adds "ByRef
        // " itself when a parameter's signature is by-reference.
        WriteSignatureElement( context, element.Type );
    }

    /// <inheritdoc />
    protected internal override void WriteFunctionPointerType( SignatureElementStringContext context,
        FunctionPointerTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // Function pointers render as the fixed text "FnPtr", and their parameter and return types
        // are not written.
        Write( "FnPtr" );
    }

    /// <inheritdoc />
    protected internal override void WriteGenericMethodParameter( SignatureElementStringContext context,
        GenericMethodParameterElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // The element carries only a position. The name comes from the context's method generic
        // parameter list, which StringHelper.WriteMethodParameters fills from the method
        // definition.
        var genericParameter = context.GenericMethodParameters[ element.Index ];
        Write( genericParameter.Name );
    }

    /// <inheritdoc />
    protected internal override void WriteGenericTypeParameter( SignatureElementStringContext context,
        GenericTypeParameterElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // The position resolves against the declaring type's generic parameters, which the
        // parameter context is built with.
        var genericParameter = context.GenericTypeParameters[ element.Index ];
        Write( genericParameter.Name );
    }

    /// <inheritdoc />
    protected internal override void WritePointerType( SignatureElementStringContext context,
        PointerTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        WriteSignatureElement( context, element.Type );
        // The pointer suffix follows the pointee, as in "Integer*".
        Write( '*' );
    }

    /// <inheritdoc />
    protected internal override void WritePrimitiveType( SignatureElementStringContext context,
        PrimitiveTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // Primitive elements always get a keyword, whatever useTypeKeywords was for named types;
        // for example, UInt32 gives "UInteger". Any code not listed throws ArgumentException.
        string keyword = element.TypeCode switch
        {
            PrimitiveTypeCode.Void => "Void",
            PrimitiveTypeCode.Boolean => "Boolean",
            PrimitiveTypeCode.Char => "Char",
            PrimitiveTypeCode.Byte => "Byte",
            PrimitiveTypeCode.SByte => "SByte",
            PrimitiveTypeCode.UInt16 => "UShort",
            PrimitiveTypeCode.Int16 => "Short",
            PrimitiveTypeCode.UInt32 => "UInteger",
            PrimitiveTypeCode.Int32 => "Integer",
            PrimitiveTypeCode.UInt64 => "ULong",
            PrimitiveTypeCode.Int64 => "Long",
            PrimitiveTypeCode.Single => "Single",
            PrimitiveTypeCode.Double => "Double",
            PrimitiveTypeCode.String => "String",
            PrimitiveTypeCode.Object => "Object",
            PrimitiveTypeCode.IntPtr => "IntPtr",
            PrimitiveTypeCode.UIntPtr => "UIntPtr",
            PrimitiveTypeCode.TypedReference => "TypedReference",
            _ => throw new ArgumentException(
                $"Element has invalid primitive type code '{element.TypeCode}'.", nameof( element ) )
        };
        Write( keyword );
    }

    /// <inheritdoc />
    protected internal override void WriteSZArrayType( SignatureElementStringContext context,
        SZArrayTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        WriteSignatureElement( context, element.ElementType );
        // A single-dimension array is written as "()" after its element type, as in "String()".
        Write( "()" );
    }

    /// <inheritdoc />
    protected override void WriteTypeMethodSeparator( )
    {
        // Joins the declaring type and the method name, as in "Outer.Inner.DoWork".
        Write( '.' );
    }

    /// <inheritdoc />
    protected override void WriteMethodName( MethodDefinition methodDefinition )
    {
        ArgumentNullException.ThrowIfNull( methodDefinition, nameof( methodDefinition ) );

        // A method is written as "New" only when it has the SpecialName flag and is named ".ctor"
        // or ".cctor". Static and instance constructors therefore produce the same text.
        if ( methodDefinition.Attributes.HasFlag( MethodAttributes.SpecialName ) ) {
            switch ( methodDefinition.Name ) {
                case ".cctor":
                case ".ctor":
                    // Treat static constructors and instancee constructors specially
                    Write( "New" );
                    return;
            }
        }

        // Names equal to "New" in any casing are bracketed; for example, "new" is written as
        // "[new]", which keeps them distinct from constructor output.
        if ( string.Equals( methodDefinition.Name, "New",
                StringComparison.OrdinalIgnoreCase ) ) {
            // Pre-escape "new" method names
            Write( '[' );
            Write( methodDefinition.Name );
            Write( ']' );
            return;
        }

        base.WriteMethodName( methodDefinition );
    }

    /// <inheritdoc />
    protected override void WriteGenericMethodArguments<TTypeArgument>( IEnumerable<TTypeArgument> typeArguments,
        Action<TTypeArgument> writeTypeArgument )
    {
        ArgumentNullException.ThrowIfNull( typeArguments, nameof( typeArguments ) );
        ArgumentNullException.ThrowIfNull( writeTypeArgument, nameof( writeTypeArgument ) );

        WriteGenericArguments( typeArguments, writeTypeArgument );
    }

    /// <inheritdoc />
    protected override void WriteMethodParameters( MethodDefinition methodDefinition )
    {
        ArgumentNullException.ThrowIfNull( methodDefinition, nameof( methodDefinition ) );

        // The helper always writes the parentheses, so a method without parameters still ends in
        // "()". Parameters are separated by ", ".
        this.WriteMethodParameters( methodDefinition, ( pair, context ) => WriteMethodParameter( pair.Parameter, pair.Signature, context ), "(", ", ", ")" );
    }

    /// <summary>
    ///     Writes a method parameter.
    /// </summary>
    /// <param name="parameter">The parameter metadata (if any).</param>
    /// <param name="signature">The signature element of the parameter.</param>
    /// <param name="signatureContext">The context in which the signature is being written.</param>
    private void WriteMethodParameter( Parameter parameter, SignatureElement signature,
        SignatureElementStringContext signatureContext )
    {
        // ByRef is decided from the signature element's kind, not from parameter metadata.
        if ( signature is ByReferenceTypeElement ) Write( "ByRef " );

        // The parameter can be null when only a signature exists; in that case no ParamArray or
        // name is written.
        if ( parameter != null && parameter.CustomAttributes.Find( "System.ParamArrayAttribute" ).Any( ) )
            Write( "ParamArray " );

        // An empty or missing name is skipped with its space, so output is "As Integer" rather
        // than "x As Integer". A full example is "ByRef x As Integer".
        if ( parameter != null && !string.IsNullOrEmpty( parameter.Name ) ) {
            Write( parameter.Name );
            Write( ' ' );
        }

        Write( "As " );
        // Every parameter shares one context, so generic parameter indexes resolve against the
        // same method and declaring type.
        WriteSignatureElement( signatureContext, signature );
    }
}
