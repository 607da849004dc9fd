/*
 * Asynchronously produces code documents for a profiled method from a session database. It takes
 * the documents that already exist and returns the result as an array.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.Session.Interfaces;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface IDecompiledCodeDocumentService
{
    Task<ICodeDocument[]> GetDocumentsAsync(
        ISessionDatabase database,
        ProfiledMethod method,
        IEnumerable<ICodeDocument> existingDocuments,
        CancellationToken cancellationToken = default);
}
