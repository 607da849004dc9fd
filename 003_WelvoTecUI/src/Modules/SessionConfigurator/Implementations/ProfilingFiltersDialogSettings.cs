/*
 * Provides IProfilingFiltersDialogSettings by passing 500 and 500 to the DialogSettings base
 * constructor.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

internal class ProfilingFiltersDialogSettings() : DialogSettings(500, 500), IProfilingFiltersDialogSettings;
