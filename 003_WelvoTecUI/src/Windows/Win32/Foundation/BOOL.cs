// Hand-written in place of the Microsoft.Windows.CsWin32 source generator's output (not served).
using System.CodeDom.Compiler;

namespace Windows.Win32.Foundation;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
internal readonly partial struct BOOL : IEquatable<BOOL>
{
    internal readonly int Value;

    internal BOOL(int value) => Value = value;

    internal BOOL(bool value) => Value = value ? 1 : 0;

    public static implicit operator bool(BOOL value) => value.Value != 0;

    public static implicit operator BOOL(bool value) => new(value);

    public static explicit operator BOOL(int value) => new(value);

    public static bool operator ==(BOOL left, BOOL right) => left.Value == right.Value;

    public static bool operator !=(BOOL left, BOOL right) => !(left == right);

    public bool Equals(BOOL other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is BOOL other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => $"0x{Value:x}";
}
