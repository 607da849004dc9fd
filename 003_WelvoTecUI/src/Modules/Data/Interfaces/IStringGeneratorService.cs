/*
 * Creates a string generator for a chosen programming language.
 */
using WelvoTec.Foundation.Data.StringGeneration;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IStringGeneratorService
{
    IStringGenerator CreateStringGenerator(ProgrammingLanguage programmingLanguage);
}
