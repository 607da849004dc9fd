/*
 * The home ribbon tab, made up of the time, filter, language and miscellaneous group models.
 */
namespace WelvoTec.UI.Modules.Ribbon.Interfaces.Home;

interface IHomeTabModel
{
    ITimeGroupModel TimeGroup { get; }
    IFilterGroupModel FilterGroup { get; }
    ILanguageGroupModel LanguageGroup { get; }
    IMiscellaneousGroupModel MiscellaneousGroup { get; }
}
