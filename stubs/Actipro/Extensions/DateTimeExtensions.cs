// Stand-in for ActiproSoftware's DateTime extension methods.
namespace ActiproSoftware.Windows.Extensions;

public static class DateTimeExtensions
{
    public static bool IsWeekend(this DateTime dateTime) => dateTime.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday;
}
