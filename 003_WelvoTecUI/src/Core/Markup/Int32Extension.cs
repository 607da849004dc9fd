using System.Windows.Markup;

namespace WelvoTec.UI.Core.Markup;

/// <summary>
/// Represents an int extensions.
/// </summary>
[MarkupExtensionReturnType(typeof(int))]
internal class Int32Extension : MarkupExtension
{
    /// <summary>
    /// Initializes a new instance of the <seealso cref="Int32Extension" /> class.
    /// </summary>
    /// <param name="value">The value which is being set.</param>
    public Int32Extension(int value)
    {
        // The constructor argument lets XAML write the value positionally, as in {Int32 5},
        // yielding a boxed int instead of the string "5".
        Value = value;
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>The value.</value>
    [ConstructorArgument("value")]
    public int Value
    {
        get;
        set;
    }

    /// <summary>
    /// Returns a <see cref="object"/>.
    /// </summary>
    /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
    /// <returns>We resolve this object.</returns>
    public override object ProvideValue(IServiceProvider serviceProvider)
        => Value;
}
