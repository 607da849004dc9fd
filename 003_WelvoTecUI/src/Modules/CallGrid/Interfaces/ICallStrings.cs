/*
 * Name and namespace text pair returned by ICallStringService.
 */
namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallStrings
{
    string Name { get; }

    string Namespace { get; }
}
