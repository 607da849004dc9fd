/*
 * Maps a programming language value to a new string generator for that language on every call. C#,
 * Visual Basic and F# are handled. Any other value, including an undefined enum number, throws an
 * argument exception built by the shared exception helpers.
 */
using WelvoTec.Foundation.Data.StringGeneration;
using static WelvoTec.Shared.Exceptions;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class StringGeneratorService : IStringGeneratorService
{
    public IStringGenerator CreateStringGenerator(ProgrammingLanguage programmingLanguage)
    {
        return programmingLanguage switch
        {
            ProgrammingLanguage.CSharp => new CSharpStringGenerator(),
            ProgrammingLanguage.VisualBasic => new VisualBasicStringGenerator(),
            ProgrammingLanguage.FSharp => new FSharpStringGenerator(),
            _ => throw Argument.InvalidEnumValue(programmingLanguage, nameof(programmingLanguage))
        };
    }
}
