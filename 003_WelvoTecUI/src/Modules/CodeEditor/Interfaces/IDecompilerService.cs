using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Implementations;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

/// <summary>
/// Turns one type of a profiled module into source text, reading the module through the given
/// session database.
/// </summary>
interface IDecompilerService
{
    /// <summary>
    /// The type is named by its metadata token, so it must be a type definition token of that
    /// module.
    /// </summary>
    Task<DecompilerResult> DecompileAsync(ISessionDatabase database, ProfiledModule module,
        int typeDefinitionToken, CancellationToken cancellationToken = default);
}
