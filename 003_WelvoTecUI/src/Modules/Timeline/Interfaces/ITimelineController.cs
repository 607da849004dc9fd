/*
 * Timeline controller whose one member is a settable active flag.
 */
namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineController
{
  bool IsActive { get; set; }
}
