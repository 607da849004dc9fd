/*
 * Optional session commands for new, open, close, save, save as, start and stop, and any of them
 * may be null.
 */
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionCommands
{
    ICommand? New { get; }
    ICommand? Open { get; }
    ICommand? Close { get; }
    ICommand? Save { get; }
    ICommand? SaveAs { get; }
    ICommand? Start { get; }
    ICommand? Stop { get; }
}
