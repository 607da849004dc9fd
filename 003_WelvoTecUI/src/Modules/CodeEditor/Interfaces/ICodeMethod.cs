/*
 * A method in a code document, identified by its module and method definition token, with its
 * sequences.
 */
using WelvoTec.Foundation.Data.Objects;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeMethod
{
    ProfiledModule Module { get; }

    int MethodDefinitionToken { get; }

    IReadOnlyList<ICodeSequence> Sequences { get; }
}
