/*
 * Grid item for one exception type, identified by a description id and a profiled type instance.
 * Its name and namespace are formatted lazily through the tree's string service and cached. The
 * cache is dropped, with change notifications for both, whenever the type instance or the tree's
 * display language changes. The item can carry child items, and its command sends a message to
 * view the contexts of its description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.ExceptionContext.Messages;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Views;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    partial class SingleExceptionGridItem : ExceptionGridItem, ISingleExceptionGridItem
    {
        /// <summary>
        /// Stays null for the leaf constructor, and Children then returns an empty array.
        /// </summary>
        private readonly TreeListChildrenCollection children;
        /// <summary>
        /// Caches Name and Namespace; null means they are rebuilt on the next read.
        /// </summary>
        private IExceptionStrings exceptionStrings;

        /// <summary>
        /// Being required, DescriptionId and TypeInstance must both be set in an object initializer
        /// when the item is created.
        /// </summary>
        [ObservableProperty]
        public required partial long DescriptionId { get; set; }

        [ObservableProperty]
        public required partial ProfiledTypeInstance TypeInstance { get; set; }

        protected SingleExceptionGridItem(IExceptionGridTree tree, TreeListItemOptions options)
            : base(tree, options)
        {
            // Listening to the tree lets the item follow display language changes.
            tree.PropertyChanged += Tree_PropertyChanged;
        }

        public SingleExceptionGridItem(IExceptionGridTree tree)
            : this(tree, TreeListItemOptions.None)
        {
        }

        public SingleExceptionGridItem(IExceptionGridTree tree, TreeListChildrenCollection children)
            : this(tree, TreeListItemOptions.CanHaveChildren)
        {
            // For children supplied as a ready collection, stored as given.
            this.children = children ?? throw new ArgumentNullException(nameof(children));
        }

        public SingleExceptionGridItem(IExceptionGridTree tree, IEnumerable<ITreeListItem> children)
            : this(tree, TreeListItemOptions.CanHaveChildren)
        {
            ArgumentNullException.ThrowIfNull(children, nameof(children));
            // For a fixed set of children, wrapped in a static collection tied to this item.
            this.children = new StaticTreeListChildrenCollection(this, children);
        }

        public override IList<ITreeListItem> Children => children ?? (IList<ITreeListItem>)Array.Empty<ITreeListItem>();

        private void Tree_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.IsPropertyChanged(nameof(Tree.DisplayProgrammingLanguage)))
            {
                InvalidateExceptionStrings();
            }
        }

        protected override IEnumerable<ITreeListIcon> CreateIcons()
        {
            yield return new TreeListIcon(ExceptionResourceKeys.ExceptionIcon, Strings.Exception);
        }

        public override string Name => ExceptionStrings.Name;

        public override string Namespace => ExceptionStrings.Namespace;

        /// <summary>
        /// The first read after an invalidation calls the service once, and later reads reuse the
        /// result; a null TypeInstance yields the unknown-exception name.
        /// </summary>
        private IExceptionStrings ExceptionStrings => exceptionStrings ??=
            Tree.ExceptionStringService.GetExceptionStrings(TypeInstance, Tree.DisplayProgrammingLanguage);

        private void InvalidateExceptionStrings()
        {
            exceptionStrings = null;
            // Notifying both properties makes bound views read them again, which rebuilds the
            // cache with the current language.
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(Namespace));
        }

        [RelayCommand]
        public void ViewExceptionContexts()
        {
            Tree.Messenger.Send(new ViewExceptionContextsMessage(Tree.Database, DescriptionId));
        }

        partial void OnDescriptionIdChanged(long value)
        {
            // DescriptionIds always holds just the current id: setting 42 after 7 leaves the list
            // as [42].
            DescriptionIds.Clear();
            DescriptionIds.Add(value);
        }

        partial void OnTypeInstanceChanged(ProfiledTypeInstance value)
        {
            // A new type needs new strings, so the cache is dropped and both properties are
            // notified.
            InvalidateExceptionStrings();
        }
    }
}
