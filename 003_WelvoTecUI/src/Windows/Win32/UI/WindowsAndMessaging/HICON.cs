// Hand-written in place of the Microsoft.Windows.CsWin32 source generator's output (not served).
using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
internal readonly partial struct HICON : IEquatable<HICON>
{
    internal readonly nint Value;

    internal HICON(nint value) => Value = value;

    internal bool IsNull => Value == default;

    public static implicit operator nint(HICON value) => value.Value;

    public static explicit operator HICON(nint value) => new(value);

    public static bool operator ==(HICON left, HICON right) => left.Value == right.Value;

    public static bool operator !=(HICON left, HICON right) => !(left == right);

    public bool Equals(HICON other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is HICON other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => $"0x{Value:x}";
}
