/*
 * A ribbon time group with commands that take the profiler time type and the time format to
 * display.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules.Ribbon.Interfaces.Home;

interface ITimeGroupModel
{
    IRelayCommand<ProfilerTimeType> SetDisplayTimeTypeCommand { get; }
    IRelayCommand<ProfilerTimeFormat> SetDisplayTimeFormatCommand { get; }
}
