/*
 * Pairs an image resource key, which must not be null, with a description text; both are fixed
 * when the icon is built.
 */
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Windows;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

class TreeListIcon : ITreeListIcon
{
    public TreeListIcon(ResourceKey imageSource, string description)
    {
        this.ImageSource = imageSource ?? throw new ArgumentNullException(nameof(imageSource));
        this.Description = description;
    }
    public ResourceKey ImageSource { get; }
    public string Description { get; }
}
