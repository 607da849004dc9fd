/*
 * Tracks what the hover popup over a timeline plot shows. Each Update call converts the mouse X
 * through the session-time axis into time since session start, and adds the session start time
 * from the info service to get an absolute time. It rebuilds the per-series list only when the
 * visible line series have changed. Each series model then finds the data under the cursor by
 * binary search, interpolates linearly between neighbouring points, and formats Y with its own
 * axis. All state goes out through change-notifying properties that only Update sets.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class MousePopupModel : ObservableObject, IMousePopupModel
{
    private readonly BindableCollection<MousePopupSeriesModel> series = [];
    private readonly ITimelineInfoService infoService;
    private bool isCursorLineVisible;
    private bool isPopupOpen;
    private ScreenPoint mousePosition;
    private OxyRect plotArea;
    private TimeSpan timeSinceSessionStart;
    private DateTimeOffset? absoluteTime;

    public MousePopupModel(ITimelineInfoService infoService)
    {
        this.infoService = infoService ?? throw new ArgumentNullException(nameof(infoService));
        // Consumers get a read-only view over the private collection, so only Update can change
        // its contents, but they still see every change.
        Series = new ReadOnlyObservableCollection<MousePopupSeriesModel>(series);
    }

    public bool IsCursorLineVisible
    {
        get => isCursorLineVisible;
        set => SetProperty(ref isCursorLineVisible, value);
    }

    public bool IsPopupOpen
    {
        get => isPopupOpen;
        set => SetProperty(ref isPopupOpen, value);
    }

    public ScreenPoint MousePosition
    {
        get => mousePosition;
        private set => SetProperty(ref mousePosition, value);
    }

    public OxyRect PlotArea
    {
        get => plotArea;
        private set => SetProperty(ref plotArea, value);
    }

    public TimeSpan TimeSinceSessionStart
    {
        get => timeSinceSessionStart;
        private set => SetProperty(ref timeSinceSessionStart, value);
    }

    public DateTimeOffset? AbsoluteTime
    {
        get => absoluteTime;
        private set => SetProperty(ref absoluteTime, value);
    }

    public IReadOnlyList<IMousePopupSeriesModel> Series { get; }

    public void Update(PlotModel plotModel, ScreenPoint mousePosition)
    {
        ArgumentNullException.ThrowIfNull(plotModel);

        PlotArea = plotModel.PlotArea;

        var sessionTimeAxis = plotModel.GetAxis(TimelineAxisKeys.SessionTime);
        var sessionTime = sessionTimeAxis.InverseTransform(mousePosition.X);
        TimeSinceSessionStart = TimeSpan.FromSeconds(sessionTime);

        // The addition is lifted over the nullable start time, so AbsoluteTime becomes null
        // whenever the info service has no session start time.
        AbsoluteTime = infoService.SessionStartTime + TimeSinceSessionStart;

        var currentSeries = plotModel.Series.OfType<LineSeries>().Where(s => s.IsVisible);
        // Compares LineSeries by reference and in order, so the models and their FormattedY values
        // are only recreated when a series is shown, hidden, added, removed or reordered.
        if (!series.Select(m => m.Series).SequenceEqual(currentSeries))
        {
            using (series.DeferNotifications())
            {
                series.Clear();
                series.AddRange(currentSeries.Select(s => new MousePopupSeriesModel(s)));
            }
        }

        foreach (var s in series)
        {
            s.Update(mousePosition);
        }

        // Set last, so anything reacting to the MousePosition change already sees the new times,
        // plot area and series values.
        MousePosition = mousePosition;
    }
}

internal class MousePopupSeriesModel(LineSeries series) : ObservableObject, IMousePopupSeriesModel
{
    private string formattedY = string.Empty;

    /// <summary>
    /// Orders data points by X only, which lets a probe point with any Y be used to search a series
    /// sorted by X.
    /// </summary>
    private class DataPointXComparer : IComparer<DataPoint>
    {
        public static DataPointXComparer Instance { get; } = new();
        public int Compare(DataPoint a, DataPoint b) => a.X.CompareTo(b.X);
    }

    public LineSeries Series { get; } = series ?? throw new ArgumentNullException(nameof(series));

    public string FormattedY
    {
        get => formattedY;
        private set => SetProperty(ref formattedY, value);
    }

    public void Update(ScreenPoint mousePosition)
    {
        var x = Series.XAxis.InverseTransform(mousePosition.X);
        // BinarySearch assumes Points is sorted by X; a miss returns the bitwise complement of the
        // index where x would be inserted.
        var index = Series.Points.BinarySearch(new DataPoint(x, 0), DataPointXComparer.Instance);
        double y;
        if (index >= 0)
        {
            y = Series.Points[index].Y;
        }
        else
        {
            index = ~index;
            // An index of 0 means x lies before the first point, and an index equal to Count means
            // it lies after the last point. An empty series also lands here with index 0, and no
            // interpolation is possible.
            if (index == 0 || index == Series.Points.Count)
            {
                y = 0; // unknown
            }
            else
            {
                var p0 = Series.Points[index - 1];
                var p1 = Series.Points[index];
                // Straight-line interpolation between the neighbours: for p0 = (1, 10), p1 = (3,
                // 20) and x = 2, slope is 5, intercept is 10 − 5 = 5, and y = 5·2 + 5 = 15.
                var slope = (p1.Y - p0.Y) / (p1.X - p0.X);
                var intercept = p0.Y - slope * p0.X;
                y = slope * x + intercept;
            }
        }

        FormattedY = Series.YAxis.FormatValue(y);
    }
}
