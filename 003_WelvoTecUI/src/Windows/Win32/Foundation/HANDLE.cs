// Hand-written in place of the Microsoft.Windows.CsWin32 source generator's output (not served).
using System.CodeDom.Compiler;

namespace Windows.Win32.Foundation;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
internal readonly partial struct HANDLE : IEquatable<HANDLE>
{
    internal readonly nint Value;

    internal HANDLE(nint value) => Value = value;

    internal bool IsNull => Value == default;

    public static implicit operator nint(HANDLE value) => value.Value;

    public static explicit operator HANDLE(nint value) => new(value);

    public static bool operator ==(HANDLE left, HANDLE right) => left.Value == right.Value;

    public static bool operator !=(HANDLE left, HANDLE right) => !(left == right);

    public bool Equals(HANDLE other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is HANDLE other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => $"0x{Value:x}";
}
