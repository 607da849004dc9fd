/*
 * Holds one document's profiling statistic: the data state, the hit-count flag, per-line and
 * per-method statistics, and maxima and total elapsed time, all fixed at construction. The line
 * and method lists are also indexed into dictionaries, so the TryGet methods find a statistic
 * without scanning the lists.
 */
#nullable enable

using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations
{
    internal class CodeDocumentStatistic : ICodeDocumentStatistic
    {
        /// <summary>
        /// Keyed by line number and by method. They are built once in the constructor and never
        /// changed afterwards.
        /// </summary>
        private readonly Dictionary<int, ICodeLineStatistic> lineStatistics;
        private readonly Dictionary<ICodeMethod, ICodeMethodStatistic> methodStatistics;

        public CodeDocumentStatistic(
            IDataState dataState,
            bool hasHitCounts,
            IEnumerable<ICodeLineStatistic> lineStatistics,
            IEnumerable<ICodeMethodStatistic> methodStatistics,
            ProfilerTimeTuple maxLineElapsedTime,
            ProfilerTimeTuple maxSequenceElapsedTime,
            double maxLineHitCount,
            double maxSequenceHitCount,
            ProfilerTimeSpan totalElapsedTime)
        {
            // The maxima and total are stored as given, not derived from the lists, so the caller
            // must keep them consistent with the statistics it passes.
            ArgumentNullException.ThrowIfNull(lineStatistics);
            ArgumentNullException.ThrowIfNull(methodStatistics);

            DataState = dataState ?? throw new ArgumentNullException(nameof(dataState));
            HasHitCounts = hasHitCounts;
            LineStatistics = lineStatistics.ToReadOnlyCollection();
            MethodStatistics = methodStatistics.ToReadOnlyCollection();
            MaxLineElapsedTime = maxLineElapsedTime;
            MaxSequenceElapsedTime = maxSequenceElapsedTime;
            MaxLineHitCount = maxLineHitCount;
            MaxSequenceHitCount = maxSequenceHitCount;
            TotalElapsedTime = totalElapsedTime;

            // Indexes are built from the stored lists. ToDictionary throws if two line statistics
            // share a line or two method statistics share a method, so duplicates make the
            // constructor fail.
            this.lineStatistics = LineStatistics
                .ToDictionary(s => s.Line);
            this.methodStatistics = MethodStatistics
                .ToDictionary(s => s.Method);
        }

        public IDataState DataState { get; }

        public bool HasHitCounts { get; }

        public IReadOnlyList<ICodeLineStatistic> LineStatistics { get; }

        public IReadOnlyList<ICodeMethodStatistic> MethodStatistics { get; }

        public ProfilerTimeTuple MaxLineElapsedTime { get; }

        public ProfilerTimeTuple MaxSequenceElapsedTime { get; }

        public double MaxLineHitCount { get; }

        public double MaxSequenceHitCount { get; }

        public ProfilerTimeSpan TotalElapsedTime { get; }

        public bool TryGetLineStatistic(int line, [NotNullWhen(true)] out ICodeLineStatistic? statistic)
        {
            // Any int is accepted. A line without an entry returns false with a null statistic.
            return lineStatistics.TryGetValue(line, out statistic);
        }

        public bool TryGetMethodStatistic(ICodeMethod method, [NotNullWhen(true)] out ICodeMethodStatistic? statistic)
        {
            ArgumentNullException.ThrowIfNull(method);

            // Lookup uses the method's own equality, so a different ICodeMethod instance matches
            // only if it compares equal to a stored key.
            return methodStatistics.TryGetValue(method, out statistic);
        }
    }
}
