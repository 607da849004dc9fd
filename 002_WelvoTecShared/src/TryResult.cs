/*
 * Result of an attempt that may fail: Success flags the outcome, and Failed is one shared instance
 * holding the default value.
 */
namespace WelvoTec.Shared;

public class TryResult<T>
{
    public static TryResult<T> Failed { get; } = new TryResult<T>(success: false, default!);

    public TryResult(T value) : this(success: true, value)
    {
    }

    public TryResult(bool success, T value)
    {
        Success = success;
        Value = value;
    }

    public bool Success { get; }
    public T Value { get; }
}
