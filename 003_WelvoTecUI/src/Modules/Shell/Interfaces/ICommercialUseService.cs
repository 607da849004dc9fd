/*
 * Answers synchronously, as a bool, whether use is commercial.
 */
namespace WelvoTec.UI.Modules.Shell.Interfaces;

internal interface ICommercialUseService
{
  bool IsCommercialUse();
}
