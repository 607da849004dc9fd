using System.Runtime.InteropServices;

namespace WelvoTec.Foundation.Common;

/// <summary>
/// A signed count of precise ticks of 0.1 ns each, 1000 per TimeSpan tick. The range is about
/// ±922,337,203 seconds, roughly ±29 years.
/// </summary>
[StructLayout(LayoutKind.Sequential)]

[ComVisible(true)]
[Serializable]
public struct PreciseTimeSpan
    : IComparable,
     IComparable<PreciseTimeSpan>,
     IEquatable<PreciseTimeSpan>,
     IFormattable
{
    public static readonly PreciseTimeSpan Zero = new(0);

    public static readonly PreciseTimeSpan MaxValue = new(long.MaxValue);

    public static readonly PreciseTimeSpan MinValue = new(long.MinValue);

    private long _ticks;

    // Number of precise ticks (tenths of a nanosecond) per time unit
    public const long TicksPerMillisecond = 10000 * PreciseTicksPerRegularTick;
    private const double MillisecondsPerTick = 1.0 / TicksPerMillisecond;

    public const long TicksPerSecond = TicksPerMillisecond * 1000;
    private const double SecondsPerTick = 1.0 / TicksPerSecond;         // 1e-10

    public const long TicksPerMinute = TicksPerSecond * 60;
    private const double MinutesPerTick = 1.0 / TicksPerMinute;     // 1.6666666666667e-12

    public const long TicksPerHour = TicksPerMinute * 60;
    private const double HoursPerTick = 1.0 / TicksPerHour;        // 2.77777777777777778e-14

    public const long TicksPerDay = TicksPerHour * 24;
    private const double DaysPerTick = 1.0 / TicksPerDay;       // 1.1574074074074074074e-15

    private const int MillisPerSecond = 1000;
    private const int MillisPerMinute = MillisPerSecond * 60;
    private const int MillisPerHour = MillisPerMinute * 60;
    private const int MillisPerDay = MillisPerHour * 24;

    private const int PreciseTicksPerRegularTick = 1000;
    private const double RegularTicksPerPreciseTick = 1.0 / PreciseTicksPerRegularTick;

    /// <summary>
    /// long.MaxValue / TicksPerSecond, truncated, so that totalSeconds * TicksPerSecond cannot
    /// overflow.
    /// </summary>
    private const long MaxSeconds = 922337203;
    private const long MinSeconds = -922337203;

    /// <summary>
    /// long.MaxValue / TicksPerMillisecond, truncated; this is the millisecond bound checked before
    /// scaling to ticks.
    /// </summary>
    private const long MaxMilliSeconds = 922337203685;
    private const long MinMilliSeconds = -922337203685;

    private const long TicksPerTenthSecond = TicksPerMillisecond * 100;

    public PreciseTimeSpan(long ticks)
    {
        _ticks = ticks;
    }

    /// <summary>
    /// Multiplies by 1000. TimeSpan values beyond about ±106 days overflow long here, and unchecked
    /// arithmetic wraps silently.
    /// </summary>
    public static explicit operator PreciseTimeSpan(TimeSpan source) => new(source.Ticks * PreciseTicksPerRegularTick);

    /// <summary>
    /// Scales by 0.001 and truncates toward zero. Example: 1999 precise ticks become 1 TimeSpan
    /// tick.
    /// </summary>
    public static explicit operator TimeSpan(PreciseTimeSpan source) => new((long)(source._ticks * RegularTicksPerPreciseTick));

    public PreciseTimeSpan(int hours, int minutes, int seconds) : this(TimeToTicks(hours, minutes, seconds)) { }

    /// <summary>
    /// Constructs a PreciseTimeSpan from days, hours, minutes and seconds.
    /// </summary>
    public PreciseTimeSpan(int days, int hours, int minutes, int seconds) : this(days, hours, minutes, seconds, 0) { }

    // Constructs a PreciseTimeSpan from days, hours, minutes, seconds and milliseconds.
    public PreciseTimeSpan(int days, int hours, int minutes, int seconds, int milliseconds)
    {
        // Widening to long before multiplying keeps large day counts from overflowing int.
        long totalSeconds = ((long)days * 3600 * 24) + ((long)hours * 3600) + ((long)minutes * 60) + seconds;

        long totalMilliSeconds = (totalSeconds * MillisPerSecond) + milliseconds;
        // Checked in milliseconds so the later multiplication by TicksPerMillisecond stays inside
        // long.
        if (totalMilliSeconds > MaxMilliSeconds || totalMilliSeconds < MinMilliSeconds)
        {
            throw new ArgumentOutOfRangeException(null, "Overflow_TimeSpanTooLong");
        }

        _ticks = totalMilliSeconds * TicksPerMillisecond;
    }

    public long Ticks => _ticks;

    // Computes the days component
    public int Days => (int)(_ticks / TicksPerDay);

    // Computes the hours component
    public int Hours => (int)((_ticks / (TicksPerHour)) % 24);

    // Computes the millisecond component
    public int Milliseconds => (int)((_ticks / TicksPerMillisecond) % 1000);

    // Computes the minutes component
    public int Minutes => (int)((_ticks / (TicksPerMinute)) % 60);

    // Computes the seconds component
    public int Seconds => (int)((_ticks / (TicksPerSecond)) % 60);

    // TotalDays
    public double TotalDays => ((double)_ticks) * DaysPerTick;

    // TotalHours
    public double TotalHours => ((double)_ticks) * HoursPerTick;

    // TotalMilliSeconds
    public double TotalMilliseconds
    {
        get
        {
            // The result is clamped to ±MaxMilliSeconds rather than exceeding the representable
            // millisecond range.
            double temp = _ticks * MillisecondsPerTick;
            if (temp > MaxMilliSeconds)
                return (double)MaxMilliSeconds;

            if (temp < MinMilliSeconds)
                return (double)MinMilliSeconds;

            return temp;
        }
    }

    // TotalMinues
    public double TotalMinutes => ((double)_ticks) * MinutesPerTick;

    // TotalSeconds
    public double TotalSeconds => ((double)_ticks) * SecondsPerTick;

    // Compares two TimeSpan values for equality. Returns true if
    // the TimeSpan values are equal, false if not.
    public static bool operator ==(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1._ticks == t2._ticks;

    public static bool operator !=(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1._ticks != t2._ticks;

    // Compares two TimeSpan values for less than.
    public static bool operator <(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1._ticks < t2._ticks;

    // Compares two TimeSpan values for less than or equal.
    public static bool operator <=(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1._ticks <= t2._ticks;

    // Compares two TimeSpan values for greater than.
    public static bool operator >(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1._ticks > t2._ticks;

    // Compares two TimeSpan values for greater than or equal.
    public static bool operator >=(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1._ticks >= t2._ticks;

    // Adds two TimeSpan values.
    public static PreciseTimeSpan operator +(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1.Add(t2);

    // Subtracts two TimeSpan values.
    public static PreciseTimeSpan operator -(PreciseTimeSpan t1, PreciseTimeSpan t2) => t1.Subtract(t2);

    // Returns the PreciseTimeSpan instance.
    public static PreciseTimeSpan operator +(PreciseTimeSpan t) => t;

    // Returns a PreciseTimeSpan representing the negation of this PreciseTimeSpan instance.
    public static PreciseTimeSpan operator -(PreciseTimeSpan t)
    {
        // -long.MinValue has no positive counterpart in two's complement, so it is rejected
        // instead of wrapping.
        if (t._ticks == MinValue._ticks)
        {
            throw new OverflowException("Overflow_NegateTwosCompNum");
        }
        return new PreciseTimeSpan(-t._ticks);
    }

    public PreciseTimeSpan Add(PreciseTimeSpan ts)
    {
        long result = _ticks + ts._ticks;
        // Overflow if signs of operands was identical and result's
        // sign was opposite.
        // >> 63 gives the sign bit (either 64 1's or 64 0's).
        if ((_ticks >> 63 == ts._ticks >> 63) && (_ticks >> 63 != result >> 63))
        {
            throw new OverflowException("Overflow_TimeSpanTooLong");
        }

        return new PreciseTimeSpan(result);
    }

    // Compares two TimeSpan values, returning an integer that indicates
    // their relationship.
    //
    public static int Compare(PreciseTimeSpan t1, PreciseTimeSpan t2)
    {
        if (t1._ticks > t2._ticks) return 1;
        if (t1._ticks < t2._ticks) return -1;
        return 0;
    }

    // Compares this object to another object, returning an integer that
    // indicates the relationship.
    // Returns a value less than zero if this  object
    // null is considered to be less than any instance.
    //
    public int CompareTo(object value)
    {
        if (value == null) return 1;
        // Any non-null object that is not a PreciseTimeSpan throws rather than comparing unequal.
        if (!(value is PreciseTimeSpan)) throw new ArgumentException("Arg_MustBeTimeSpan");

        long i = ((PreciseTimeSpan)value)._ticks;

        if (_ticks > i) return 1;
        if (_ticks < i) return -1;
        return 0;
    }

    public int CompareTo(PreciseTimeSpan value)
    {
        long i = value._ticks;

        if (_ticks > i) return 1;
        if (_ticks < i) return -1;
        return 0;
    }

    public static PreciseTimeSpan FromDays(double value)
    {
        return Interval(value, MillisPerDay);
    }

    public PreciseTimeSpan Duration()
    {
        if (Ticks == MinValue.Ticks)
        {
            throw new OverflowException("Overflow_Duration");
        }

        return new PreciseTimeSpan(_ticks >= 0 ? _ticks : -_ticks);
    }

    public override bool Equals(object value)
    {
        return value is PreciseTimeSpan && _ticks == ((PreciseTimeSpan)value)._ticks;
    }

    public bool Equals(PreciseTimeSpan obj)
    {
        return _ticks == obj._ticks;
    }

    public static bool Equals(PreciseTimeSpan t1, PreciseTimeSpan t2)
    {
        return t1._ticks == t2._ticks;
    }

    public override int GetHashCode()
    {
        // Folds the upper and lower 32 bits together, so values that differ only in the high half
        // still hash differently.
        return unchecked((int)_ticks) ^ (int)(_ticks >> 32);
    }

    public static PreciseTimeSpan FromHours(double value)
    {
        return Interval(value, MillisPerHour);
    }

    private static PreciseTimeSpan Interval(double value, int scale)
    {
        // NaN fails every range comparison, so it has to be rejected explicitly.
        if (double.IsNaN(value))
            throw new ArgumentException("Arg_CannotBeNaN");

        double tmp = value * scale;
        // Rounds half away from zero to whole milliseconds; anything below 1 ms is lost. Example:
        // FromSeconds(0.0015) gives 2 ms, and FromSeconds(0.0000004) gives Zero.
        double millis = tmp + (value >= 0 ? 0.5 : -0.5);
        if ((millis > MaxMilliSeconds) || (millis < MinMilliSeconds))
            throw new OverflowException("Overflow_TimeSpanTooLong");

        return new PreciseTimeSpan(((long)millis) * TicksPerMillisecond);
    }

    public static PreciseTimeSpan FromMilliseconds(double value)
    {
        return Interval(value, 1);
    }

    public static PreciseTimeSpan FromMinutes(double value)
    {
        return Interval(value, MillisPerMinute);
    }


    public PreciseTimeSpan Negate()
    {
        if (Ticks == MinValue.Ticks)
        {
            throw new OverflowException("Overflow_NegateTwosCompNum");
        }
        return new PreciseTimeSpan(-_ticks);
    }

    public static PreciseTimeSpan FromSeconds(double value)
    {
        return Interval(value, MillisPerSecond);
    }

    public PreciseTimeSpan Subtract(PreciseTimeSpan ts)
    {
        long result = _ticks - ts._ticks;
        // Overflow if signs of operands was different and result's
        // sign was opposite from the first argument's sign.
        // >> 63 gives the sign bit (either 64 1's or 64 0's).
        if ((_ticks >> 63 != ts._ticks >> 63) && (_ticks >> 63 != result >> 63))
        {
            throw new OverflowException("Overflow_TimeSpanTooLong");
        }
        return new PreciseTimeSpan(result);
    }

    public static PreciseTimeSpan FromTicks(long value)
    {
        return new PreciseTimeSpan(value);
    }

    /// <summary>
    /// Shared bound check; the limit is in seconds so that the multiplication by TicksPerSecond
    /// cannot overflow.
    /// </summary>
    internal static long TimeToTicks(int hour, int minute, int second)
    {
        long totalSeconds = ((long)hour * 3600) + ((long)minute * 60) + second;

        if (totalSeconds > MaxSeconds || totalSeconds < MinSeconds)
        {
            throw new ArgumentOutOfRangeException(null, "Overflow_TimeSpanTooLong");
        }

        return (totalSeconds * TicksPerSecond);
    }
    public override string ToString()
    {
        // Formats through TimeSpan, so sub-100 ns precision does not appear in the text.
        return ((TimeSpan)this).ToString();
    }

    public string ToString(string format)
    {
        return ((TimeSpan)this).ToString(format);
    }

    public string ToString(string format, IFormatProvider formatProvider)
    {
        return ((TimeSpan)this).ToString(format, formatProvider);
    }

    /// <summary>
    /// Math.Round uses banker's rounding; 2.5 ticks becomes 2. Results beyond the long range are
    /// not checked here.
    /// </summary>
    public static PreciseTimeSpan operator *(PreciseTimeSpan a, double b) => new PreciseTimeSpan((long)Math.Round(a.Ticks * b));

    public static PreciseTimeSpan operator /(PreciseTimeSpan a, double b) => new PreciseTimeSpan((long)Math.Round(a.Ticks / b));
}
