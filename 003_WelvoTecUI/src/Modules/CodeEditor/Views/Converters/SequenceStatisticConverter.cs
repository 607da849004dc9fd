/*
 * Builds a private record holding the view model, the document statistics and, when found, the
 * statistic of one sequence within one method, giving a template one object to bind to.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Converters;

internal class SequenceStatisticConverter : IMultiValueConverter
{
    private record SequenceStatisticContext(
        ICodeEditorViewModel? ViewModel,
        ICodeDocumentStatistic? DocumentStatistic,
        ICodeSequenceStatistic? SequenceStatistic
    );

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Length == 4)
        {
            // All four values must have these types in this order, or UnsetValue is returned.
            if (values[0] is ICodeEditorViewModel viewModel &&
                values[1] is ICodeDocumentStatistic documentStatistic &&
                values[2] is ICodeMethod method &&
                values[3] is ICodeSequence sequence
                )
            {
                // The lookup runs in two levels, method statistic and then its sequence statistic;
                // if either misses, the sequence statistic is null. A known method whose sequence
                // has no entry still yields a record.
                if (!documentStatistic.TryGetMethodStatistic(method, out var methodStatistic) 
                   || !methodStatistic.TryGetSequenceStatistic(sequence, out var sequenceStatistic)
                    )
                    sequenceStatistic = null;

                return new SequenceStatisticContext(viewModel, documentStatistic, sequenceStatistic);
            }
        }

        return DependencyProperty.UnsetValue;
    }

    public object[]? ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
