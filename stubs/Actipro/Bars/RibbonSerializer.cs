// Stand-in for ActiproSoftware's RibbonSerializer: saves and restores the ribbon's user state
// (the selected tab) as a string.
using System.Globalization;

namespace ActiproSoftware.Windows.Controls.Bars;

public class RibbonSerializer
{
    private const string SelectedIndexName = "SelectedIndex=";

    public string Serialize(Ribbon ribbon)
    {
        ArgumentNullException.ThrowIfNull(ribbon);
        return SelectedIndexName + ribbon.SelectedIndex.ToString(CultureInfo.InvariantCulture);
    }

    public void Deserialize(Ribbon ribbon, string data)
    {
        ArgumentNullException.ThrowIfNull(ribbon);
        ArgumentNullException.ThrowIfNull(data);
        if (data.StartsWith(SelectedIndexName, StringComparison.Ordinal)
            && int.TryParse(data.AsSpan(SelectedIndexName.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out var index)
            && index < ribbon.Items.Count)
        {
            ribbon.SelectedIndex = index;
        }
    }
}
