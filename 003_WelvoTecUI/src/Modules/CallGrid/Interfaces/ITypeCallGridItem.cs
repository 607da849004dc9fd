/*
 * Grid item that stands for a profiled type instead of a single call.
 */
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ITypeCallGridItem : ICallGridItem
{
    ProfiledType ProfiledType { get; }
}
