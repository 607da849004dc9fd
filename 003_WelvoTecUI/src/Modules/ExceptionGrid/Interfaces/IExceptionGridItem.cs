/*
 * A row in an exception grid tree, with optional name, namespace, message and throw count texts
 * and the lists of call tree node and description ids it carries.
 */
using System.Collections.Generic;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionGridItem : ITreeListItem
{
    IExceptionGridTree Tree { get; }
    string? Name { get; }
    string? Namespace { get; }
    string? Message { get; }
    double? ThrowCount { get; }

    IList<long> NodeIds { get; }
    IList<long> DescriptionIds { get; }
}
