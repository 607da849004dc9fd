/*
 * Packs the view model, one rendered text view line and the document statistics into a private
 * record, adding that line's statistic when one exists, so a line template binds to all of them
 * through a single object.
 */
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Converters;

internal class LineStatisticConverter : IMultiValueConverter
{
    private record LineStatisticContext(
        ICodeEditorViewModel? ViewModel,
        ITextViewLine? ViewLine,
        ICodeDocumentStatistic? DocumentStatistic,
        ICodeLineStatistic? LineStatistic
    );
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Exactly three values of the expected types are required; anything else yields
        // UnsetValue.
        if (values.Length == 3)
        {
            if (values[0] is ICodeEditorViewModel viewModel &&
                values[1] is ITextViewLine textViewLine &&
                values[2] is ICodeDocumentStatistic documentStatistic)
            {
                // The key is the display line of the line's start position; on a miss the record
                // is still built, with a null line statistic.
                if (!documentStatistic.TryGetLineStatistic(textViewLine.StartPosition.DisplayLine, out var lineStatistic))
                    lineStatistic = null;

                return new LineStatisticContext(viewModel, textViewLine, documentStatistic, lineStatistic);
            }
        }

        return DependencyProperty.UnsetValue;
    }

    public object[]? ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
