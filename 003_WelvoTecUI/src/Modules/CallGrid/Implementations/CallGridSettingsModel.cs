/*
 * Wraps an ICallGridSettings in an observable model so views can bind column widths and get change
 * notification. The model starts from the wrapped settings' values. Each later change is written
 * straight back to the wrapped settings, keeping the two in step for the model's lifetime.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal partial class CallGridSettingsModel : ObservableObject, ICallGridSettings
{
    private readonly ICallGridSettings settings;

    public CallGridSettingsModel(ICallGridSettings settings)
    {
        this.settings = settings ?? throw new ArgumentNullException(nameof(settings));

        // These lines assign the generated backing fields, not the properties, so no change
        // notifications or write-back hooks run while the model is being built.
        this.nameColumnWidth = settings.NameColumnWidth;
        this.namespaceColumnWidth = settings.NamespaceColumnWidth;
        this.timeWithoutChildrenColumnWidth = settings.TimeWithoutChildrenColumnWidth;
        this.timeWithChildrenColumnWidth = settings.TimeWithChildrenColumnWidth;
        this.hitCountColumnWidth = settings.HitCountColumnWidth;
    }

    [ObservableProperty]
    private double nameColumnWidth;

    [ObservableProperty]
    private double namespaceColumnWidth;

    [ObservableProperty]
    private double timeWithoutChildrenColumnWidth;

    [ObservableProperty]
    private double timeWithChildrenColumnWidth;

    [ObservableProperty]
    private double hitCountColumnWidth;

    /// <summary>
    /// The generated setter calls this hook only when the new value differs from the old one.
    /// Setting the same width again therefore leaves the wrapped settings untouched. The other four
    /// hooks work the same way.
    /// </summary>
    partial void OnNameColumnWidthChanged(double value)
    {
        settings.NameColumnWidth = value;
    }

    partial void OnNamespaceColumnWidthChanged(double value)
    {
        settings.NamespaceColumnWidth = value;
    }

    partial void OnTimeWithoutChildrenColumnWidthChanged(double value)
    {
        settings.TimeWithoutChildrenColumnWidth = value;
    }

    partial void OnTimeWithChildrenColumnWidthChanged(double value)
    {
        settings.TimeWithChildrenColumnWidth = value;
    }

    partial void OnHitCountColumnWidthChanged(double value)
    {
        settings.HitCountColumnWidth = value;
    }
}
