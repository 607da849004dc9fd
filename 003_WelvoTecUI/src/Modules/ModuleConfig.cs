/*
 * Builds the application's module list as a lazy sequence, so each module object is created only
 * when the caller enumerates to it, and enumerating twice creates new objects. Callers receive the
 * modules in the order of the yield statements.
 */
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules;

static class ModuleConfig
{
    /// <summary>
    /// Nineteen modules are yielded, one object per module type on each enumeration.
    /// </summary>
    public static IEnumerable<ApplicationModule> CreateModules()
    {
        yield return new About.AboutModule();
        yield return new Activation.ActivationModule();
        yield return new CallGrid.CallGridModule();
        yield return new CallList.CallListModule();
        yield return new CallContext.CallContextModule();
        yield return new CallTree.CallTreeModule();
        yield return new CodeEditor.CodeEditorModule();
        yield return new Data.DataModule();
        yield return new ExceptionGrid.ExceptionGridModule();
        yield return new ExceptionList.ExceptionListModule();
        yield return new ExceptionContext.ExceptionContextModule();
        yield return new Ribbon.RibbonModule();
        yield return new SessionConfigurator.SessionConfiguratorModule();
        yield return new Session.SessionModule();
        yield return new Shell.ShellModule();
        yield return new Theme.ThemeModule();
        yield return new ThreadSelector.ThreadSelectorModule();
        yield return new Timeline.TimelineModule();
        yield return new TreeList.TreeListModule();
    }
}
