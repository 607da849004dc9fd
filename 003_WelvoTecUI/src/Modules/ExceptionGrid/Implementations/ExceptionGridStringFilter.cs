/*
 * Filters exception grid items by text, matching against each item's name, namespace and message
 * through three selector delegates handed to the base string filter.
 */
using System;
using WelvoTec.UI.Core.Filtering;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionGridStringFilter : DelegateStringFilter
    {
        public ExceptionGridStringFilter()
            : base([getName, getNamespace, getMessage])
        {
        }

        /// <summary>
        /// Items that are not IExceptionGridItem yield null instead of throwing.
        /// </summary>
        private static readonly Func<object, string> getName =
            static (item) => (item as IExceptionGridItem)?.Name;

        private static readonly Func<object, string> getNamespace =
            static (item) => (item as IExceptionGridItem)?.Namespace;

        private static readonly Func<object, string> getMessage =
            static (item) => (item as IExceptionGridItem)?.Message;

        /// <summary>
        /// Raises the filter-changed event without changing the filter text, so the list applies
        /// the filter again, for example after names are reformatted for another language.
        /// </summary>
        public void Refilter()
        {
            RaiseFilterChangedEvent();
        }
    }
}
