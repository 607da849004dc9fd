/*
 * Margin keys with the class name as a prefix, such as "CodeEditorMarginKeys.HitCount", which
 * keeps them apart from built-in keys like "Line Number".
 */
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

internal static class CodeEditorMarginKeys
{
    public static string ElapsedTime { get; } = Create(nameof(ElapsedTime));
    public static string HitCount { get; } = Create(nameof(HitCount));

    private static string Create(string key)
    {
        return $"{nameof(CodeEditorMarginKeys)}.{key}";
    }
}
