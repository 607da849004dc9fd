/*
 * One document in the code editor. It holds a name, description and status, its editor document,
 * its statistic, methods and error messages, separate loading flags for the document and its
 * statistic, and a settable active flag.
 */
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeDocument
{
    string Name { get; }

    string Description { get; }

    CodeDocumentStatus Status { get; }

    ICodeEditorDocument EditorDocument { get; }

    ICodeDocumentStatistic Statistic { get; }

    IReadOnlyList<ICodeMethod> Methods { get; }

    IReadOnlyList<string> Errors { get; }

    bool IsDocumentLoading { get; }

    bool IsStatisticLoading { get; }

    bool IsActive { get; set; }
}
