/*
 * Exposes an optional SelectAll command, which is null when none is available.
 */
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface ITimeFilterCommands
{
    ICommand? SelectAll { get; }
}
