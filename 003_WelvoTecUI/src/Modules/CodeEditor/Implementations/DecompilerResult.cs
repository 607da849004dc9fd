using WelvoTec.Shared;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class DecompilerResult
{
    public DecompilerResult(string code, IEnumerable<ICodeMethod> methods)
    {
        ArgumentNullException.ThrowIfNull(methods);

        Code = code ?? throw new ArgumentNullException(nameof(code));
        Methods = methods.ToReadOnlyCollection();
    }

    public string Code { get; }

    public IReadOnlyList<ICodeMethod> Methods { get; }
}
