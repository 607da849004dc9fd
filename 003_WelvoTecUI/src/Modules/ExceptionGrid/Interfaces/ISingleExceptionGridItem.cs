/*
 * An exception grid item for one exception description and type instance, with a command and a
 * method to view its exception contexts.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface ISingleExceptionGridItem : IExceptionGridItem
{
    long DescriptionId { get; }
    ProfiledTypeInstance TypeInstance { get; }

    IRelayCommand ViewExceptionContextsCommand { get; }
    void ViewExceptionContexts();
}
