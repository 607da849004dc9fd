/*
 * Maps a symbol language Guid to an editor syntax language.
 */
using ActiproSoftware.Text;
using System;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeLanguageService
{
    ISyntaxLanguage GetSyntaxLanguage(Guid symbolLanguage);
}
