/*
 * Shows a bar whose length is Value's share of MaxValue applied to the control's rendered width.
 * Each change of Value, MaxValue or render size recomputes BarLength, a read-only property the
 * template can bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Displays a percentage based value bar.
/// </summary>
internal class ValueBar : ContentControl
{
    static ValueBar()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ValueBar), new FrameworkPropertyMetadata(typeof(ValueBar)));
        FocusableProperty.OverrideMetadata(typeof(ValueBar), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(ValueBar), new FrameworkPropertyMetadata(false));
    }

    private void UpdateBarLength()
    {
        var value = Value;
        var maxValue = MaxValue;
        // A non-positive value or maximum gives an empty bar, which also prevents dividing by
        // zero.
        if (value <= 0 || maxValue <= 0)
        {
            BarLength = 0;
        }
        else if (value > maxValue)
        {
            // Values above the maximum are clamped to the full width.
            BarLength = ActualWidth;
        }
        else
        {
            // Example: Value 25, MaxValue 100 and ActualWidth 200 give 25 / 100 * 200 = 50.
            BarLength = value / maxValue * ActualWidth;
        }
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
        base.OnRenderSizeChanged(sizeInfo);
        // ActualWidth is 0 before the first layout pass, so the length is recomputed once the size
        // is known and again whenever it changes.
        UpdateBarLength();
    }

    /// <summary>
    /// Gets or sets the value displayed by the value bar.
    /// </summary>
    public double Value
    {
        get => (double)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
        nameof(Value), typeof(double), typeof(ValueBar), new PropertyMetadata(0.0, ValueChanged));

    private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ValueBar)d).UpdateBarLength();
    }

    /// <summary>
    /// Gets the maximum value to determine the percentage.
    /// </summary>
    public double MaxValue
    {
        get => (double)GetValue(MaxValueProperty);
        set => SetValue(MaxValueProperty, value);
    }

    /// <summary>
    /// MaxValue defaults to 1.0, so Value works as a fraction: 0.5 fills half the width.
    /// </summary>
    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
        nameof(MaxValue), typeof(double), typeof(ValueBar), new PropertyMetadata(1.0, MaxValueChanged));

    private static void MaxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ValueBar)d).UpdateBarLength();
    }

    /// <summary>
    /// Gets the length of the value bar.
    /// </summary>
    public double BarLength
    {
        get => (double)GetValue(BarLengthProperty);
        private set => SetValue(BarLengthPropertyKey, value);
    }

    /// <summary>
    /// Registered read-only, so only code holding this private key, which is UpdateBarLength, can
    /// set the length; other code reads BarLengthProperty.
    /// </summary>
    private static readonly DependencyPropertyKey BarLengthPropertyKey = DependencyProperty.RegisterReadOnly(
        nameof(BarLength), typeof(double), typeof(ValueBar), new PropertyMetadata(0.0));

    public static readonly DependencyProperty BarLengthProperty = BarLengthPropertyKey.DependencyProperty;
}
