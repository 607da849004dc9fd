/*
 * Tracks the code documents, the settable active document, the selected profiled method if there
 * is one, and a loading flag.
 */
using WelvoTec.Foundation.Data.Objects;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeDocumentManager
{
    IReadOnlyList<ICodeDocument> Documents { get; }

    ICodeDocument? ActiveDocument { get; set; }

    ProfiledMethod? SelectedMethod { get; }

    bool IsLoading { get; }
}
