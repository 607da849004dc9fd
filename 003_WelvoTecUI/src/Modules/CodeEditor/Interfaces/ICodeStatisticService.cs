/*
 * Asynchronously builds a document statistic for a set of code methods under a given data state,
 * with cancellation.
 */
using WelvoTec.UI.Modules.Data.Interfaces;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeStatisticService
{
    Task<ICodeDocumentStatistic> GetDocumentStatisticAsync(
        IDataState dataState,
        IEnumerable<ICodeMethod> methods,
        CancellationToken cancellationToken = default);
}
