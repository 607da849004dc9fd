/*
 * Turns namespace profiling filters into editable multi-line text and back again. LoadFilters
 * writes one namespace per line and marks each non-recursive filter with a trailing "!". Ok parses
 * the edited text into NamespaceFilter objects, stores them in Result and closes the dialog with
 * true. Cancel closes with false and leaves Result as it was. Only namespace filters that pass
 * IsFilterSupported reach the text, so any other filters given to LoadFilters are dropped.
 */
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;
using System.Text;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

/// <summary>
/// Profiling filters configuration view.
/// </summary>
internal class ProfilingFiltersViewModel : DialogViewModel, IProfilingFiltersViewModel
{
    /// <summary>
    /// Marks a line as non-recursive: LoadFilters appends it to such filters, and ParseFilters
    /// strips it and sets recursive to false.
    /// </summary>
    private const string NotRecursiveSuffix = "!";

    private string filters = string.Empty;
    private ProfilingFilter[]? result;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfilingFiltersViewModel"/> class.
    /// </summary>
    /// <param name="windowSettings">The window settings.</param>
    public ProfilingFiltersViewModel(IProfilingFiltersDialogSettings windowSettings)
        : base(windowSettings)
    {
        OkCommand = new RelayCommand(Ok);
        CancelCommand = new RelayCommand(Cancel);

        Title = Strings.ProfilingFilters;
    }

    /// <inheritdoc/>
    public System.Windows.Input.ICommand OkCommand { get; }

    /// <inheritdoc/>
    public System.Windows.Input.ICommand CancelCommand { get; }

    /// <inheritdoc/>
    public string Filters
    {
        get => filters;
        set => SetProperty(ref filters, value);
    }

    /// <inheritdoc/>
    public ProfilingFilter[]? Result
    {
        get => result;
        private set => SetProperty(ref result, value);
    }

    /// <inheritdoc/>
    public void LoadFilters(IEnumerable<ProfilingFilter> filters)
    {
        ArgumentNullException.ThrowIfNull(filters);

        var sb = new StringBuilder();
        var supportedFilters = filters.OfType<NamespaceFilter>()
            .Where(IsFilterSupported);
        // Line breaks go only between entries, so the text never ends in a newline; for example, a
        // recursive filter "A" and a non-recursive filter "B" give "A", a newline, then "B!".
        var first = true;
        foreach (var filter in supportedFilters)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                sb.AppendLine();
            }

            sb.Append(filter.Namespace);

            if (!filter.Recursive)
            {
                sb.Append(NotRecursiveSuffix);
            }
        }

        Filters = sb.ToString();
    }

    /// <summary>
    /// Keeps a filter whose Level is the default when it has a non-blank namespace or is
    /// non-recursive, so a recursive filter with namespace "" is left out.
    /// </summary>
    private static bool IsFilterSupported(NamespaceFilter filter)
    {
        // The default filter settings for log level or recursion are not editable in the configurator UI.
        return filter.Level == default
            && (!string.IsNullOrWhiteSpace(filter.Namespace) || !filter.Recursive);
    }

    private void Ok()
    {
        // ToArray runs the lazy parse right away, before the dialog closes, so Result is a fixed
        // snapshot of the confirmed text.
        Result = ParseFilters().ToArray();
        Close(true);
    }

    private void Cancel()
    {
        Close(false);
    }

    private IEnumerable<ProfilingFilter> ParseFilters()
    {
        using var reader = new StringReader(Filters);
        while (reader.ReadLine() is { } line)
        {
            // Trimming comes before the suffix check, so "Foo.Bar! " still counts as
            // non-recursive, and lines that are blank or only whitespace are skipped.
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }

            var recursive = true;
            if (line.EndsWith(NotRecursiveSuffix, StringComparison.Ordinal))
            {
                // Removes exactly one trailing "!", so "A!!" yields a non-recursive filter for
                // "A!".
                line = line[..^NotRecursiveSuffix.Length];
                recursive = false;
            }

            yield return new NamespaceFilter(line, recursive);
        }
    }
}
