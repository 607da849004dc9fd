// Stand-in for ActiproSoftware's tree item children query mode.
namespace ActiproSoftware.Windows.Controls.Grids;

public enum TreeItemChildrenQueryMode
{
    RetrieveIfExisting,
    RecalculateAndRetrieve
}
