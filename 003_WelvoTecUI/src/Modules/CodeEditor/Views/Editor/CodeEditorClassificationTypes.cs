/*
 * Static holder for editor classification types. Each key gets the class name as a prefix, so
 * Hover becomes "CodeEditorClassificationTypes.Hover".
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Implementation;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

internal static class CodeEditorClassificationTypes
{
    public static IClassificationType Hover { get; } = Create(nameof(Hover));

    private static IClassificationType Create(string key)
    {
        return new ClassificationType($"{nameof(CodeEditorClassificationTypes)}.{key}");
    }
}
