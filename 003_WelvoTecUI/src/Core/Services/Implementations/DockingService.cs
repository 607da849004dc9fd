/*
 * Holds the shared tool views in an observable collection, so bound views see additions and
 * removals.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class DockingService : IDockingService
{
    public IList<ToolView> ToolViews { get; } = new ObservableCollection<ToolView>();
}
