/*
 * Represents one method in Portable PDB debug metadata, identified by its method definition token,
 * and yields its sequence points. Each constructor funnels into the token constructor, which
 * rejects tokens of any other kind. The handle properties are recomputed from the stored token on
 * each access. GetSequencePoints reads the method's debug information through the reader's
 * MetadataReader and wraps each source document in a PortableSymbolDocument once per enumeration.
 */
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Foundation.Symbols.Portable;

internal class PortableSymbolMethod : SymbolMethod
{
    // === Constructors ===

    public PortableSymbolMethod(IPortableSymbolReader symbolReader, int methodDefinitionToken)
    {
        SymbolReader = symbolReader ?? throw new ArgumentNullException(nameof(symbolReader));

        // The token's table byte must denote MethodDef: 0x06000001 passes, while a TypeDef token
        // 0x02000001 throws.
        if (MetadataTokens.EntityHandle(methodDefinitionToken).Kind != HandleKind.MethodDefinition)
        {
            throw new ArgumentException("Value of parameter 'methodDefinitionToken' is not a method definition token.", nameof(methodDefinitionToken));
        }
        MethodDefinitionToken = methodDefinitionToken;
    }

    public PortableSymbolMethod(IPortableSymbolReader symbolReader, MethodDefinitionHandle methodHandle)
        : this(symbolReader, MetadataTokens.GetToken(methodHandle))
    {
    }

    public PortableSymbolMethod(IPortableSymbolReader symbolReader, MethodDebugInformationHandle methodHandle)
        : this(symbolReader, methodHandle.ToDefinitionHandle())
    {
    }

    // === Basic properties ===

    public IPortableSymbolReader SymbolReader { get; }
    public override int MethodDefinitionToken { get; }
    public MethodDefinitionHandle MethodDefinitionHandle => (MethodDefinitionHandle)MetadataTokens.EntityHandle(MethodDefinitionToken);
    /// <summary>
    /// A MethodDebugInformation row shares its method definition's row number, so this conversion
    /// needs no lookup.
    /// </summary>
    public MethodDebugInformationHandle MethodDebugInformationHandle => MethodDefinitionHandle.ToDebugInformationHandle();

    // === Sequence points ===

    /// <summary>
    /// Gets a sequence of symbol sequence points for this method.
    /// </summary>
    public override IEnumerable<ISymbolSequencePoint> GetSequencePoints()
    {
        // Because this is an iterator, nothing runs until enumeration starts, and each new
        // enumeration reads the debug information again.
        var methodInfo = SymbolReader.MetadataReader.GetMethodDebugInformation(MethodDebugInformationHandle);
        // Several points usually share one source file, so they share one document object; the
        // cache lives only for a single enumeration.
        var documents = new Dictionary<DocumentHandle, ISymbolDocument>();
        var sequencePoints = methodInfo.GetSequencePoints();

        foreach (var sequencePoint in sequencePoints)
        {
            var documentHandle = sequencePoint.Document;

            if (!documents.TryGetValue(documentHandle, out var document))
            {
                document = new PortableSymbolDocument(SymbolReader, documentHandle);
                documents.Add(documentHandle, document);
            }

            // Hidden points are passed on with IsHidden set rather than filtered out.
            yield return new SymbolSequencePoint(document, sequencePoint.Offset, sequencePoint.StartLine, sequencePoint.EndLine, sequencePoint.StartColumn, sequencePoint.EndColumn, sequencePoint.IsHidden);
        }
    }
}
