/*
 * Editor layout settings for three column widths, plus a bindable list of code path mappings.
 */
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.CodeEditor.Implementations;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeEditorSettings
{
    double LineNumberColumnWidth { get; set; }

    double ElapsedTimeColumnWidth { get; set; }

    double HitCountColumnWidth { get; set; }

    BindableCollection<CodePathMapping> CodePathMappings { get; }
}
