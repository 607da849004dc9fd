/*
 * Holds the call grid's five column widths as per-user settings, each with a default width. Every
 * property reads and writes the inherited string-keyed indexer and casts the stored object to
 * double. Callers reach these values through the call-grid settings interface.
 */
using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal class CallGridSettings : ApplicationSettings, ICallGridSettings
{
    /// <summary>
    /// The default is given as text ("500") and is converted to the property type when no user
    /// value exists. The same pattern repeats for each width below.
    /// </summary>
    [UserScopedSettingAttribute, DefaultSettingValueAttribute("500")]
    public double NameColumnWidth
    {
        get
        {
            // The indexer key repeats the property name, so a rename must change both. The cast
            // unboxes, so the stored value must be a double.
            return ((double)(this["NameColumnWidth"]));
        }
        set
        {
            this["NameColumnWidth"] = value;
        }
    }

    [UserScopedSettingAttribute, DefaultSettingValueAttribute("200")]
    public double NamespaceColumnWidth
    {
        get
        {
            return ((double)(this["NamespaceColumnWidth"]));
        }
        set
        {
            this["NamespaceColumnWidth"] = value;
        }
    }

    [UserScopedSettingAttribute, DefaultSettingValueAttribute("150")]
    public double TimeWithoutChildrenColumnWidth
    {
        get
        {
            return ((double)(this["TimeWithoutChildrenColumnWidth"]));
        }
        set
        {
            this["TimeWithoutChildrenColumnWidth"] = value;
        }
    }

    [UserScopedSettingAttribute, DefaultSettingValueAttribute("150")]
    public double TimeWithChildrenColumnWidth
    {
        get
        {
            return ((double)(this["TimeWithChildrenColumnWidth"]));
        }
        set
        {
            this["TimeWithChildrenColumnWidth"] = value;
        }
    }

    [UserScopedSettingAttribute, DefaultSettingValueAttribute("150")]
    public double HitCountColumnWidth
    {
        get
        {
            return ((double)(this["HitCountColumnWidth"]));
        }
        set
        {
            this["HitCountColumnWidth"] = value;
        }
    }
}
