/*
 * Backs the environment variables dialog with one multi-line text that holds one NAME=value pair
 * per line. LoadEnvironmentVariables writes that text from a list. OkCommand parses it back into
 * Result and closes with true, and CancelCommand closes with false, leaving Result unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.EnvironmentVariables;

internal class EnvironmentVariablesViewModel : DialogViewModel, IEnvironmentVariablesViewModel, IDialogViewModel, IWindowViewModel, IViewModel
{
    /// <summary>
    /// Null until Ok runs; EnvironmentVariableService reads it only after a confirmed dialog.
    /// </summary>
    private IEnvironmentVariable[]? result;

    private string environmentVariables = string.Empty;

    public ICommand OkCommand { get; }

    public ICommand CancelCommand { get; }

    public string EnvironmentVariables
    {
        get
        {
            return environmentVariables;
        }
        set
        {
            SetProperty(ref environmentVariables, value, "EnvironmentVariables");
        }
    }

    public IEnvironmentVariable[]? Result
    {
        get
        {
            return result;
        }
        private set
        {
            SetProperty(ref result, value, "Result");
        }
    }

    public EnvironmentVariablesViewModel(IEnvironmentVariablesDialogSettings windowSettings)
        : base(windowSettings)
    {
        OkCommand = new RelayCommand(Ok);
        CancelCommand = new RelayCommand(Cancel);
        base.Title = Strings.EnvironmentVariables;
    }

    private void Ok()
    {
        // ToArray runs the lazy parser now, so Result holds a fixed list before the dialog closes.
        Result = ParseEnvironmentVariables().ToArray();
        Close(result: true);
    }

    private void Cancel()
    {
        Close(result: false);
    }

    private IEnumerable<IEnvironmentVariable> ParseEnvironmentVariables()
    {
        using StringReader reader = new StringReader(EnvironmentVariables);
        string? line;
        while ((line = reader.ReadLine()) != null)
        {
            // Splits at the first '=' only, so 'PATH=a=b' gives the name 'PATH' and the value
            // 'a=b'; lines with no '=' are skipped.
            int separatorIndex = line.IndexOf('=');
            if (separatorIndex == -1)
            {
                continue;
            }
            string name = line.Substring(0, separatorIndex);
            string value = line.Substring(separatorIndex + 1);
            // A line like '=x' has an empty name and is dropped, while 'A=' keeps an empty value;
            // nothing is trimmed, and duplicate names are all kept.
            if (!string.IsNullOrEmpty(name))
            {
                yield return new EnvironmentVariable(name, value);
            }
        }
    }

    public void LoadEnvironmentVariables(IEnumerable<IEnvironmentVariable> environmentVariables)
    {
        ArgumentNullException.ThrowIfNull(environmentVariables);
        // Writes the same NAME=value form the parser reads, joined with the platform line ending.
        IEnumerable<string> lines = environmentVariables.Select((IEnvironmentVariable v) => v.Name + "=" + v.Value);
        EnvironmentVariables = string.Join(Environment.NewLine, lines);
    }
}
