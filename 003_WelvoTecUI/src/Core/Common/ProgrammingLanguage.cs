/*
 * Lists the three language choices held by IGlobalSettings.DisplayProgrammingLanguage.
 */
namespace WelvoTec.UI.Core.Common;

internal enum ProgrammingLanguage
{
    CSharp,
    VisualBasic,
    FSharp
}
