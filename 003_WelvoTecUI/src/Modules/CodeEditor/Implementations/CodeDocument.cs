/*
 * Base class for code editor documents. Derived types supply the name, description, status, editor
 * content, statistic, methods and errors, while this class tracks activation and two loading
 * flags. Setting IsActive runs OnActivate or OnDeactivate. The document and statistic scopes,
 * subscribed in the constructor, drive IsDocumentLoading and IsStatisticLoading from the values
 * their indicator streams emit.
 */
#nullable enable

using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using System;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations
{
    internal abstract partial class CodeDocument : ObservableObject, ICodeDocument
    {
        /// <summary>
        /// Separate scopes give independent flags, so document loading and statistic loading are
        /// reported separately.
        /// </summary>
        private readonly Scope documentLoadingScope = new();
        private readonly Scope statisticLoadingScope = new();
        private bool isDocumentLoading;
        private bool isStatisticLoading;

        /// <summary>
        /// The toolkit generates the public IsActive property from this field. Its setter calls
        /// OnIsActiveChanged only when the new value differs from the stored one.
        /// </summary>
        [ObservableProperty]
        private bool isActive;

        protected CodeDocument()
        {
            // do not unsubscribe
            // the lifetime of this instance always surpasses or is equal to the lifetime of those Scope instances
            documentLoadingScope.DelayLoadingIndicator().Subscribe(isLoading => IsDocumentLoading = isLoading);
            statisticLoadingScope.DelayLoadingIndicator().Subscribe(isLoading => IsStatisticLoading = isLoading);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "It is false-positive suppression, so it should be kept")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "It is required by Mvvm.Toolkit, because it generates call self property changed notification method")]
        partial void OnIsActiveChanged(bool value)
        {
            // IsActive already holds the new value here, so it matches the parameter: true
            // activates, false deactivates.
            if (IsActive)
            {
                OnActivate();
            }
            else
            {
                OnDeactivate();
            }
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate()
        {
        }

        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract CodeDocumentStatus Status { get; }

        public abstract ICodeEditorDocument? EditorDocument { get; }

        public abstract ICodeDocumentStatistic? Statistic { get; }

        public abstract IReadOnlyList<ICodeMethod> Methods { get; }

        public abstract IReadOnlyList<string> Errors { get; }

        public bool IsDocumentLoading
        {
            get => isDocumentLoading;
            // The setters are private, so only the scope subscriptions change these flags.
            // SetProperty raises a notification only on an actual change.
            private set => SetProperty(ref isDocumentLoading, value);
        }

        public bool IsStatisticLoading
        {
            get => isStatisticLoading;
            private set => SetProperty(ref isStatisticLoading, value);
        }

        /// <summary>
        /// The handle is entered on documentLoadingScope, whose indicator stream feeds
        /// IsDocumentLoading. The caller owns the handle and is responsible for disposing it.
        /// </summary>
        protected IDisposable BeginDocumentLoading()
        {
            return documentLoadingScope.Enter();
        }

        protected IDisposable BeginStatisticLoading()
        {
            return statisticLoadingScope.Enter();
        }
    }
}
