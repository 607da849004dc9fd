/*
 * Binding converter that turns a session form into the matching options panel. Convert picks a
 * view by the form's interface, sets the form as that view's DataContext and returns the view.
 * ConvertBack never writes anything back.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal class SessionFormToOptionsViewConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // The first matching case wins, so a form that implements several of these interfaces gets
        // the view listed earliest. Every call creates a new view.
        var view = value switch
        {
            IExecutableSessionForm => new ExecutableOptionsView(),
            IAttachToProcessSessionForm => new AttachToProcessOptionsView(),
            IIISExpressSessionForm => new IISExpressOptionsView(),
            IIISSessionForm => new IISOptionsView(),
            IAspNetCoreSessionForm => new AspNetCoreOptionsView(),
            IServiceSessionForm => (UserControl)new ServiceOptionsView(),
            _ => null
        };

        if (view is not null)
        {
            view.DataContext = value;
            return view;
        }
        else
        {
            // For a null or unrecognized form, UnsetValue makes the binding use its FallbackValue
            // or the target's default.
            return DependencyProperty.UnsetValue;
        }
    }

    public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture) => Binding.DoNothing;
}
