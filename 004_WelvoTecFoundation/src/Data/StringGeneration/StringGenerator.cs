using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Metadata.Signatures;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.StringGeneration;

/// <summary>
///     Provides the ability to generate textual representations of metadata items.
/// </summary>
public abstract class StringGenerator : IStringGenerator
{
    /// <summary>
    ///     The underlying string builder in which formatted output is written.
    /// </summary>
    private readonly StringBuilder stringBuilder = new( );

    /// <summary>
    ///     Initializes a new instance of the <see cref="StringGenerator" /> class.
    /// </summary>
    protected StringGenerator( ) { }

    /// <inheritdoc />
    /// <exception cref="ArgumentNullException"><paramref name="rawNamespace" /> is <see langword="null" />.</exception>
    public string FormatNamespace( string rawNamespace )
    {
        // Checked here as well as in WriteNamespace, so the exception names the public parameter
        // before any writing starts.
        ArgumentNullException.ThrowIfNull( rawNamespace, nameof( rawNamespace ) );

        // The delegate defers the write until Format has set up the shared builder.
        return Format( ( ) => WriteNamespace( rawNamespace ) );
    }

    /// <inheritdoc />
    /// <exception cref="ArgumentNullException"><paramref name="typeDefinition" /> is <see langword="null" />.</exception>
    public string FormatTypeDefinition( TypeDefinition typeDefinition )
    {
        ArgumentNullException.ThrowIfNull( typeDefinition, nameof( typeDefinition ) );

        return Format( ( ) => WriteTypeDefinition( typeDefinition ) );
    }

    /// <inheritdoc />
    /// <exception cref="ArgumentNullException"><paramref name="methodDefinition" /> is <see langword="null" />.</exception>
    public string FormatMethodDefinition( MethodDefinition methodDefinition, bool writeDeclaringType = true )
    {
        ArgumentNullException.ThrowIfNull( methodDefinition, nameof( methodDefinition ) );

        return Format( ( ) => WriteMethodDefinition( methodDefinition, writeDeclaringType ) );
    }

    /// <inheritdoc />
    /// <exception cref="ArgumentNullException"><paramref name="typeInstance" /> is <see langword="null" />.</exception>
    public string FormatTypeInstance( ProfiledTypeInstance typeInstance, bool useTypeKeywords )
    {
        ArgumentNullException.ThrowIfNull( typeInstance, nameof( typeInstance ) );

        return Format( ( ) => WriteTypeInstance( typeInstance, useTypeKeywords ) );
    }

    /// <summary>
    ///     Writes the specified character to the underlying string builder.
    /// </summary>
    /// <param name="value">The character to write.</param>
    protected internal void Write( char value )
    {
        stringBuilder.Append( value );
    }

    /// <summary>
    ///     Writes the specified string to the underlying string builder.
    /// </summary>
    /// <param name="value">The string to write.</param>
    protected internal void Write( string value )
    {
        stringBuilder.Append( value );
    }

    /// <summary>
    ///     Wraps a callback delegate supplied with the write operation and returns the string created by the callback as the
    ///     result.
    /// </summary>
    /// <param name="write">The delegate to wrap.</param>
    private string Format( Action write )
    {
        // Every public Format method goes through here, so partial output from a failed write is
        // never returned and never leaks into the next result.
        try {
            // Write using the delegate
            write( );
            // The result is read before the finally block clears the builder, so the shared buffer
            // is empty again for the next call even when the delegate throws. One builder serves
            // every call, so one instance must not format from two threads at once or from inside
            // its own write delegate.
            return stringBuilder.ToString( );
        } finally {
            // Clear the string builder afterwards
            stringBuilder.Clear( );
        }
    }

    /// <summary>
    ///     Writes a namespace.
    /// </summary>
    /// <param name="rawNamespace">The namespace.</param>
    /// <exception cref="ArgumentNullException"><paramref name="rawNamespace" /> is <see langword="null" />.</exception>
    protected virtual void WriteNamespace( string rawNamespace )
    {
        ArgumentNullException.ThrowIfNull( rawNamespace, nameof( rawNamespace ) );

        Write( rawNamespace );
    }

    /// <summary>
    ///     Writes the separator between two names of a nested type.
    /// </summary>
    protected abstract void WriteNestedTypeSeparator( );

    /// <summary>
    ///     Gets the type keyword if there is one for the specified type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>The type keyword if there is one defined; otherwise, <see langword="null" />.</returns>
    protected abstract string GetTypeKeyword( ITypeDefOrRef type );

    /// <summary>
    ///     Writes the specified generic type arguments.
    /// </summary>
    /// <typeparam name="TTypeArgument">The type of the generic type argument values.</typeparam>
    /// <param name="typeArguments">An enumeration of the generic type arguments.</param>
    /// <param name="writeTypeArgument">A delegate used to write the generic type argument values.</param>
    protected abstract void WriteGenericTypeArguments<TTypeArgument>( IEnumerable<TTypeArgument> typeArguments,
        Action<TTypeArgument> writeTypeArgument );

    /// <summary>
    ///     Writes the raw name of a type or reference.
    /// </summary>
    /// <param name="type">The type or reference.</param>
    /// <param name="useTypeKeywords">
    ///     <see langword="true" /> if well-known type keywords should be written for the types; otherwise,
    ///     <see langword="false" />.
    /// </param>
    private void WriteTypeDefOrRefName( ITypeDefOrRef type, bool useTypeKeywords )
    {
        // Keywords are only looked up when asked for, so type definitions written by
        // WriteTypeDefinition always keep their raw names.
        string typeKeyword = useTypeKeywords ? GetTypeKeyword( type ) : null;
        // A null keyword means the generator knows no keyword for this type, and the raw name is
        // written instead.
        if ( typeKeyword != null )
            // A type keyword is available, use that instead
            Write( typeKeyword );
        else
            // Use the raw name as is
            Write( type.Name );
    }

    /// <summary>
    ///     Writes the specified type or reference.
    /// </summary>
    /// <param name="type">The type or reference.</param>
    /// <param name="useTypeKeywords">
    ///     <see langword="true" /> if well-known type keywords should be written for the types; otherwise,
    ///     <see langword="false" />.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="type" /> is <see langword="null" />.</exception>
    protected virtual void WriteTypeDefOrRef( ITypeDefOrRef type, bool useTypeKeywords )
    {
        ArgumentNullException.ThrowIfNull( type, nameof( type ) );

        // Enclosing types are written outermost first by recursion, so a type nested two deep
        // writes as Outer, separator, Middle, separator, Inner.
        if ( type.EnclosingType != null ) {
            // Write enclosing type as well first, they determine generic arity/etc.
            WriteTypeDefOrRef( type.EnclosingType, useTypeKeywords );
            WriteNestedTypeSeparator( );
        }

        WriteTypeDefOrRefName( type, useTypeKeywords );
    }

    /// <summary>
    ///     Writes the specified type or reference and generic type arguments.
    /// </summary>
    /// <typeparam name="TTypeArgument">The type of the generic type argument values.</typeparam>
    /// <param name="type">The type or reference.</param>
    /// <param name="useTypeKeywords">
    ///     <see langword="true" /> if well-known type keywords should be written for the types; otherwise,
    ///     <see langword="false" />.
    /// </param>
    /// <param name="typeArguments">An enumeration of the generic type arguments.</param>
    /// <param name="writeTypeArgument">A delegate used to write the generic type argument values.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="type" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="typeArguments" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="writeTypeArgument" /> is <see langword="null" />.</para>
    /// </exception>
    protected virtual void WriteTypeDefOrRef<TTypeArgument>( ITypeDefOrRef type, bool useTypeKeywords,
        IEnumerable<TTypeArgument> typeArguments, Action<TTypeArgument> writeTypeArgument )
    {
        ArgumentNullException.ThrowIfNull( type, nameof( type ) );
        ArgumentNullException.ThrowIfNull( typeArguments, nameof( typeArguments ) );
        ArgumentNullException.ThrowIfNull( writeTypeArgument, nameof( writeTypeArgument ) );

        // The full argument list is passed down to each enclosing type, and every level picks out
        // only its own slice of it.
        if ( type.EnclosingType != null ) {
            // Write enclosing type as well first, they determine generic arity/etc.
            WriteTypeDefOrRef( type.EnclosingType, useTypeKeywords, typeArguments, writeTypeArgument );
            WriteNestedTypeSeparator( );
        }

        WriteTypeDefOrRefName( type, useTypeKeywords );

        // Write generic type arguments (exludes arguments for enclosing types)
        List<TTypeArgument> immediateTypeArguments =
            typeArguments.Skip( type.GetEnclosingArities( ) ).Take( type.Arity ).ToList( );
        // An empty slice is passed on as well; whether anything is written for it is up to the
        // override.
        WriteGenericTypeArguments( immediateTypeArguments, writeTypeArgument );
    }

    /// <summary>
    ///     Writes the specified signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected virtual void WriteSignatureElement( SignatureElementStringContext context, SignatureElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // The visitor dispatches back to the matching Write method for the element kind, using
        // this generator and the given context.
        element.Accept( new SignatureElementWriteVisitor( this, context ) );
    }

    /// <summary>
    ///     Writes the specified class signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal virtual void WriteClassType( SignatureElementStringContext context,
        ClassTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        WriteTypeDefOrRefOrSpec( context, element.Type );
    }

    /// <summary>
    ///     Writes the specified value type signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal virtual void WriteValueType( SignatureElementStringContext context,
        ValueTypeElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        WriteTypeDefOrRefOrSpec( context, element.Type );
    }

    /// <summary>
    ///     Writes the specified generic type instance signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal virtual void WriteGenericTypeInstance( SignatureElementStringContext context,
        GenericTypeInstanceElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // Write generic type with arguments set in a new context
        SignatureElementStringContext typeContext =
            context.SetGenericTypeInstanceArguments( element.TypeArguments );
        WriteSignatureElement( typeContext, element.GenericType );
    }

    /// <summary>
    ///     Writes the specified custom modifier signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal virtual void WriteCustomModifier( SignatureElementStringContext context,
        CustomModifierElement element )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( element, nameof( element ) );

        // Custom modifiers are never written; only the element they modify is shown.
        WriteSignatureElement( context, element.UnmodifiedElement );
    }

    /// <summary>
    ///     Writes the specified type or reference, or specification.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="type">The type or reference, or specification.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="type" /> is <see langword="null" />.</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    ///     <para>
    ///         The context contains generic type instance arguments and <paramref name="type" /> is of type
    ///         <see cref="TypeSpecification" />.
    ///     </para>
    ///     <para>-or-</para>
    ///     <para><paramref name="type" /> is not of type <see cref="ITypeDefOrRef" />, or <see cref="TypeSpecification" />.</para>
    /// </exception>
    protected virtual void WriteTypeDefOrRefOrSpec( SignatureElementStringContext context, MetadataItem type )
    {
        ArgumentNullException.ThrowIfNull( context, nameof( context ) );
        ArgumentNullException.ThrowIfNull( type, nameof( type ) );

        switch ( type )
        {
            // Case order matters here. The guarded case must come before the general ITypeDefOrRef
            // case, or that case would catch every type.
            case ITypeDefOrRef typeDefOrRef when context.GenericTypeInstanceArguments == null:
                // Write the raw type, no generic arguments in the context
                WriteTypeDefOrRef( typeDefOrRef, true );
                return;
            case ITypeDefOrRef typeDefOrRef: {
                // Write the type with generic arguments from the context
                SignatureElementStringContext argumentContext =
                    context.SetGenericTypeInstanceArguments( null );
                // The null-forgiving operator holds because the case above has already handled a
                // null argument list.
                WriteTypeDefOrRef( typeDefOrRef, true, context.GenericTypeInstanceArguments! ,
                    arg => WriteSignatureElement( argumentContext, arg ) );

                break;
            }
            // A type specification carries its own full signature, so instance arguments from
            // outside have nowhere to go.
            case TypeSpecification when context.GenericTypeInstanceArguments != null:
                throw new ArgumentException( "Type specification cannot have generic type instance arguments.",
                    nameof( context ) );
            case TypeSpecification specification:
                WriteSignatureElement( context, specification.Signature );
                break;
            default:
                throw new ArgumentException(
                    $"Type metadata item is of invalid type '{type.GetType( )}'.", nameof( type ) );
        }
    }

    /// <summary>
    /// Definitions always use raw names, never keywords. A generic definition lists its own generic
    /// parameter names as the arguments.
    /// </summary>
    private void WriteTypeDefinition( TypeDefinition typeDefinition )
    {
        // With no generic parameters, the overload without arguments is used, so no argument block
        // is written at all.
        if ( typeDefinition.GenericParameters.Count == 0 ) {
            WriteTypeDefOrRef( typeDefinition, false );
        } else {
            WriteTypeDefOrRef( typeDefinition, false, typeDefinition.GenericParameters, WriteGenericParameter );
        }
    }

    /// <summary>
    ///     Writes the specified method definition.
    /// </summary>
    /// <param name="methodDefinition">The method definition.</param>
    /// <param name="writeDeclaringType">
    ///     <see langword="true" /> if the declaring type should be written as well; otherwise,
    ///     <see langword="false" />.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="methodDefinition" /> is <see langword="null" />.</exception>
    protected virtual void WriteMethodDefinition( MethodDefinition methodDefinition, bool writeDeclaringType )
    {
        ArgumentNullException.ThrowIfNull( methodDefinition, nameof( methodDefinition ) );

        // The declaring type is written in the same way as a type definition, including its
        // generic parameter names.
        if ( writeDeclaringType ) {
            // Write the declaring type first
            WriteTypeDefinition( methodDefinition.DeclaringType );
            WriteTypeMethodSeparator( );
        }

        WriteMethodName( methodDefinition );
        // Method generic parameters are written by name, from the method's own list.
        WriteGenericMethodArguments( methodDefinition.GenericParameters, WriteGenericParameter );
        WriteMethodParameters( methodDefinition );
    }

    /// <summary>
    ///     Writes the separator between a type definition and a method definition.
    /// </summary>
    protected abstract void WriteTypeMethodSeparator( );

    /// <summary>
    ///     Writes the name of the specified method definition.
    /// </summary>
    /// <param name="methodDefinition">The method definition.</param>
    /// <exception cref="ArgumentNullException"><paramref name="methodDefinition" /> is <see langword="null" />.</exception>
    protected virtual void WriteMethodName( MethodDefinition methodDefinition )
    {
        ArgumentNullException.ThrowIfNull( methodDefinition, nameof( methodDefinition ) );

        Write( methodDefinition.Name );
    }

    /// <summary>
    ///     Writes the specified generic method parameter.
    /// </summary>
    /// <param name="genericParameter">The generic method parameter.</param>
    /// <exception cref="ArgumentNullException"><paramref name="genericParameter" /> is <see langword="null" />.</exception>
    protected virtual void WriteGenericParameter( GenericParameter genericParameter )
    {
        ArgumentNullException.ThrowIfNull( genericParameter, nameof( genericParameter ) );

        Write( genericParameter.Name );
    }

    /// <summary>
    ///     Writes the specified generic method parameters.
    /// </summary>
    /// <typeparam name="TTypeArgument">The type of the generic method parameter values.</typeparam>
    /// <param name="typeArguments">An enumeration of the generic method parameters.</param>
    /// <param name="writeTypeArgument">A delegate used to write the generic method parameter values.</param>
    protected abstract void WriteGenericMethodArguments<TTypeArgument>( IEnumerable<TTypeArgument> typeArguments,
        Action<TTypeArgument> writeTypeArgument );

    /// <summary>
    ///     Writes the parameters of the specified method definition.
    /// </summary>
    /// <param name="methodDefinition">The method definition.</param>
    /// <exception cref="ArgumentNullException"><paramref name="methodDefinition" /> is <see langword="null" />.</exception>
    protected abstract void WriteMethodParameters( MethodDefinition methodDefinition );

    /// <summary>
    ///     Writes the specified profiled type instance.
    /// </summary>
    /// <param name="typeInstance">The type instance.</param>
    /// <param name="useTypeKeywords">
    ///     <see langword="true" /> if well-known type keywords should be written for the types; otherwise,
    ///     <see langword="false" />.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="typeInstance" /> is <see langword="null" />.</exception>
    protected virtual void WriteTypeInstance( ProfiledTypeInstance typeInstance, bool useTypeKeywords )
    {
        ArgumentNullException.ThrowIfNull( typeInstance, nameof( typeInstance ) );

        if ( typeInstance.TypeArguments.Count == 0 ) {
            WriteTypeDefOrRef( typeInstance.TypeDefinition, useTypeKeywords );
        } else {
            WriteTypeDefOrRef( typeInstance.TypeDefinition, useTypeKeywords,
                typeInstance.TypeArguments, arg => WriteTypeInstance( arg, useTypeKeywords ) );
        }
    }

    /// <summary>
    ///     Writes the specified array type signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WriteArrayType( SignatureElementStringContext context,
        ArrayTypeElement element );

    /// <summary>
    ///     Writes the specified by-reference type signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WriteByReferenceType( SignatureElementStringContext context,
        ByReferenceTypeElement element );

    /// <summary>
    ///     Writes the specified function pointer type signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WriteFunctionPointerType( SignatureElementStringContext context,
        FunctionPointerTypeElement element );

    /// <summary>
    ///     Writes the specified generic method parameter signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WriteGenericMethodParameter( SignatureElementStringContext context,
        GenericMethodParameterElement element );

    /// <summary>
    ///     Writes the specified generic type parameter signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WriteGenericTypeParameter( SignatureElementStringContext context,
        GenericTypeParameterElement element );

    /// <summary>
    ///     Writes the specified pointer type signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WritePointerType( SignatureElementStringContext context,
        PointerTypeElement element );

    /// <summary>
    ///     Writes the specified primitive type signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WritePrimitiveType( SignatureElementStringContext context,
        PrimitiveTypeElement element );

    /// <summary>
    ///     Writes the specified SZ-array type signature element.
    /// </summary>
    /// <param name="context">The context in which the element is being written.</param>
    /// <param name="element">The element.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="context" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="element" /> is <see langword="null" />.</para>
    /// </exception>
    protected internal abstract void WriteSZArrayType( SignatureElementStringContext context,
        SZArrayTypeElement element );
}

/// <summary>
///     Provides helper methods for string generation.
/// </summary>
internal static class StringHelper
{
    /// <summary>
    ///     Determines whether the specified type is the value type <c>Nullable&lt;T&gt;</c>.
    /// </summary>
    /// <param name="type">The type to check.</param>
    /// <returns>
    ///     <see langword="true" /> if <paramref name="type" /> is value type
    ///     <c>Nullable&lt;T&gt;</c>; otherwise, <see langword="false" />.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="type" /> is <see langword="null" />.</exception>
    public static bool IsNullableValueType( ITypeDefOrRef type )
    {
        ArgumentNullException.ThrowIfNull( type, nameof( type ) );

        // All three conditions must hold, so a nested type or a type of a different arity that
        // happens to share the name does not count.
        return type.RawName == $"System.Nullable`1" && type.EnclosingType == null && type.Arity == 1;
    }

    /// <summary>
    ///     Writes a block of generic type arguments.
    /// </summary>
    /// <typeparam name="TTypeArgument">The type of the generic type argument values.</typeparam>
    /// <param name="stringGenerator">The string generator with which to write.</param>
    /// <param name="typeArguments">An enumeration of the generic type argument values.</param>
    /// <param name="writeTypeArgument">A delegate used to write the generic type argument values.</param>
    /// <param name="begin">The string to write at the beginning of the block.</param>
    /// <param name="separator">The string to write between two generic type arguments.</param>
    /// <param name="end">The string to write at the end of the block.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="stringGenerator" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="typeArguments" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="writeTypeArgument" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="begin" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="separator" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="end" /> is <see langword="null" />.</para>
    /// </exception>
    public static void WriteGenericArguments<TTypeArgument>( this StringGenerator stringGenerator,
        IEnumerable<TTypeArgument> typeArguments, Action<TTypeArgument> writeTypeArgument,
        string begin, string separator,
        string end )
    {
        ArgumentNullException.ThrowIfNull( stringGenerator, nameof( stringGenerator ) );
        ArgumentNullException.ThrowIfNull( typeArguments, nameof( typeArguments ) );
        ArgumentNullException.ThrowIfNull( writeTypeArgument, nameof( writeTypeArgument ) );
        ArgumentNullException.ThrowIfNull( begin, nameof( begin ) );
        ArgumentNullException.ThrowIfNull( separator, nameof( separator ) );
        ArgumentNullException.ThrowIfNull( end, nameof( end ) );

        using IEnumerator<TTypeArgument> enumerator = typeArguments.GetEnumerator( );
        // A sequence with no elements writes nothing, not even the begin and end strings. A
        // sequence with one element writes begin, the element and end, with no separator.
        if ( enumerator.MoveNext( ) ) {
            stringGenerator.Write( begin );
            writeTypeArgument( enumerator.Current );
            while ( enumerator.MoveNext( ) ) {
                stringGenerator.Write( separator );
                writeTypeArgument( enumerator.Current );
            }

            stringGenerator.Write( end );
        }
    }

    /// <summary>
    ///     Writes the parameters of a method definition.
    /// </summary>
    /// <param name="stringGenerator">The string generator with which to write.</param>
    /// <param name="methodDefinition">The method definition.</param>
    /// <param name="writeParameter">A delegate used to write method parameters.</param>
    /// <param name="begin">The string to write at the beginning of the block.</param>
    /// <param name="separator">The string to write between two method parameters.</param>
    /// <param name="end">The string to write at the end of the block.</param>
    /// <exception cref="ArgumentNullException">
    ///     <para><paramref name="stringGenerator" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="methodDefinition" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="writeParameter" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="begin" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="separator" /> is <see langword="null" />.</para>
    ///     <para>-or-</para>
    ///     <para><paramref name="end" /> is <see langword="null" />.</para>
    /// </exception>
    public static void WriteMethodParameters( this StringGenerator stringGenerator,
        MethodDefinition methodDefinition,
        Action<ParameterSignaturePair, SignatureElementStringContext> writeParameter, string begin,
        string separator,
        string end )
    {
        ArgumentNullException.ThrowIfNull( stringGenerator, nameof( stringGenerator ) );
        ArgumentNullException.ThrowIfNull( methodDefinition, nameof( methodDefinition ) );
        ArgumentNullException.ThrowIfNull( writeParameter, nameof( writeParameter ) );
        ArgumentNullException.ThrowIfNull( begin, nameof( begin ) );
        ArgumentNullException.ThrowIfNull( separator, nameof( separator ) );
        ArgumentNullException.ThrowIfNull( end, nameof( end ) );

        // Unlike generic arguments, the begin and end strings are always written, so a method with
        // no parameters still gets an empty block such as "()".
        stringGenerator.Write( begin );

        using IEnumerator<ParameterSignaturePair> enumerator =
            methodDefinition.GetParameterSignaturePairs( ).GetEnumerator( );
        if ( enumerator.MoveNext( ) ) {
            // Create a signature context
            SignatureElementStringContext context = new( methodDefinition.DeclaringType.GenericParameters,
                methodDefinition.GenericParameters );

            writeParameter( enumerator.Current, context );
            while ( enumerator.MoveNext( ) ) {
                stringGenerator.Write( separator );
                writeParameter( enumerator.Current, context );
            }
        }

        stringGenerator.Write( end );
    }
}
