namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines a state container.
/// </summary>
internal interface IStateContainer
{
    /// <summary>
    /// Retrieve's a value from the state container.
    /// </summary>
    T GetValue<T>(object key, T defaultValue);

    /// <summary>
    /// Stores a value in the state container and returns a value indicating
    /// whether the value has changed.
    /// </summary>
    bool SetValue<T>(object key, T value, T defaultValue);

    /// <summary>
    /// Clears all values.
    /// </summary>
    void Clear();
}
