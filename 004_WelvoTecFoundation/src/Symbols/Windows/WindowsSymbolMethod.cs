/*
 * Wraps one native method, reading its metadata token once in the constructor. Its native sequence
 * points become SymbolSequencePoint objects as they are enumerated, and each one is tied to a
 * document wrapper.
 */
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.DiaSymReader;

namespace WelvoTec.Foundation.Symbols.Windows;

/// <summary>
/// One method of a Windows PDB and its sequence points.
/// </summary>
[SupportedOSPlatform("windows")]
internal class WindowsSymbolMethod : SymbolMethod
{
    public WindowsSymbolMethod(IWindowsSymbolReader symbolReader, ISymUnmanagedMethod unmanagedMethod)
    {
        SymbolReader = symbolReader ?? throw new ArgumentNullException(nameof(symbolReader));
        UnmanagedMethod = unmanagedMethod ?? throw new ArgumentNullException(nameof(unmanagedMethod));
        // A failing HRESULT throws here, so no instance exists without a token.
        Marshal.ThrowExceptionForHR(unmanagedMethod.GetToken(out int token));
        MethodDefinitionToken = token;
    }

    public IWindowsSymbolReader SymbolReader { get; }
    public ISymUnmanagedMethod UnmanagedMethod { get; }
    public override int MethodDefinitionToken { get; }

    public override IEnumerable<ISymbolSequencePoint> GetSequencePoints()
    {
        // One document object per native document, as the portable reader does.
        var documents = new Dictionary<ISymUnmanagedDocument, ISymbolDocument>();

        // The document cache belongs to one enumeration; enumerating again creates new document
        // wrappers.
        foreach (var sequencePoint in UnmanagedMethod.GetSequencePoints())
        {
            if (!documents.TryGetValue(sequencePoint.Document, out var document))
            {
                document = new WindowsSymbolDocument(SymbolReader, sequencePoint.Document);
                documents.Add(sequencePoint.Document, document);
            }

            // Points are produced one at a time, so stopping early leaves the rest unconverted.
            yield return new SymbolSequencePoint(document, sequencePoint.Offset, sequencePoint.StartLine, sequencePoint.EndLine, sequencePoint.StartColumn, sequencePoint.EndColumn, sequencePoint.IsHidden);
        }
    }
}
