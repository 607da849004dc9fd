/*
 * Wraps another IExceptionGridSettings in an observable model so views can bind to the column
 * widths and get change notifications. The constructor copies each width from the wrapped settings
 * once. After that, every change to a property here is written back to the wrapped settings
 * through the generated change hooks. Changes made directly on the wrapped object after
 * construction are not seen here.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal partial class ExceptionGridSettingsModel : ObservableObject, IExceptionGridSettings
    {
        private readonly IExceptionGridSettings settings;

        [ObservableProperty]
        public partial double NameColumnWidth { get; set; }

        [ObservableProperty]
        public partial double NamespaceColumnWidth { get; set; }

        [ObservableProperty]
        public partial double MessageColumnWidth { get; set; }

        [ObservableProperty]
        public partial double ThrowCountColumnWidth { get; set; }

        public ExceptionGridSettingsModel(IExceptionGridSettings settings)
        {
            // The field must be assigned before the four properties, because each assignment below
            // fires its changed hook, which writes through settings.
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
            NameColumnWidth = settings.NameColumnWidth;
            NamespaceColumnWidth = settings.NamespaceColumnWidth;
            MessageColumnWidth = settings.MessageColumnWidth;
            ThrowCountColumnWidth = settings.ThrowCountColumnWidth;
        }

        /// <summary>
        /// The generated setter calls this only when the new value differs from the old one, so
        /// assigning the same width writes nothing back.
        /// </summary>
        partial void OnNameColumnWidthChanged(double value)
        {
            settings.NameColumnWidth = value;
        }

        partial void OnNamespaceColumnWidthChanged(double value)
        {
            settings.NamespaceColumnWidth = value;
        }

        partial void OnMessageColumnWidthChanged(double value)
        {
            settings.MessageColumnWidth = value;
        }

        partial void OnThrowCountColumnWidthChanged(double value)
        {
            settings.ThrowCountColumnWidth = value;
        }
    }
}
