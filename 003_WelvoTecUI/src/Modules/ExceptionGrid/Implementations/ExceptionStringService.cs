/*
 * Builds an exception type's display name and namespace in a chosen programming language, using a
 * string generator created for that language.
 */
using System;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionStringService : IExceptionStringService
    {
        private readonly IStringGeneratorService stringGeneratorService;

        public ExceptionStringService(IStringGeneratorService stringGeneratorService)
        {
            this.stringGeneratorService = stringGeneratorService ?? throw new ArgumentNullException(nameof(stringGeneratorService));
        }

        public IExceptionStrings GetExceptionStrings(ProfiledTypeInstance type, ProgrammingLanguage programmingLanguage)
        {
            if (type is null)
            {
                // A null type gives the unknown-exception text with a null namespace.
                return new ExceptionStrings(Strings.UnknownException, null);
            }

            // A generator is created on every call, so each result uses the language passed in.
            var generator = stringGeneratorService.CreateStringGenerator(programmingLanguage);

            var name = generator.FormatTypeInstance(type, true);

            var @namespace = type.TypeDefinition.Namespace;
            // A type without a namespace keeps a null namespace instead of a formatted one.
            if (@namespace is not null)
            {
                @namespace = generator.FormatNamespace(@namespace);
            }

            return new ExceptionStrings(name, @namespace);
        }
    }
}
