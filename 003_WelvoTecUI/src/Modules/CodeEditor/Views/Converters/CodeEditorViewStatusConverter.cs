/*
 * Folds four bound values (a loading flag, an applying flag, the editor document and an error
 * count) into one CodeEditorViewStatus for a multi-binding; converting back is not supported.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Converters;

internal class CodeEditorViewStatusConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Any other number of values yields UnsetValue, so WPF uses the binding's fallback.
        if (values.Length == 4)
        {
            var isLoading = values[0] as bool?;
            var isApplying = values[1] as bool?;
            var document = values[2] as Interfaces.ICodeEditorDocument;
            var errorCount = values[3] as int?;
            
            // Busy states win over everything else: applying true with 3 errors still gives
            // Loading.
            if (isLoading == true || isApplying == true)
                return CodeEditorViewStatus.Loading;

            // A null or non-int error count is treated as no errors.
            if (errorCount is > 0)
                return CodeEditorViewStatus.Errors;

            if (document != null)
                return CodeEditorViewStatus.Document;

            return CodeEditorViewStatus.Empty;
        }

        return DependencyProperty.UnsetValue;
    }

    public object[]? ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
