/*
 * Declares an asynchronous lookup that builds code documents for a profiled method from a session
 * database, given the documents that already exist.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

interface ISymbolCodeDocumentService
{
    Task<ICodeDocument[]> GetDocumentsAsync(ISessionDatabase database, ProfiledMethod method,
        IEnumerable<ICodeDocument> existingDocuments, CancellationToken cancellationToken = default);
}
