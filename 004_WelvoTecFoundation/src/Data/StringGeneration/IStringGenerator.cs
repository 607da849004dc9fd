/*
 * Turns type and method definitions, namespaces and type instances into display strings. Options
 * include the declaring type, on by default, and use type keywords.
 */
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.StringGeneration;

public interface IStringGenerator
{
    string FormatTypeDefinition(TypeDefinition typeDefinition);

    string FormatMethodDefinition(MethodDefinition methodDefinition, bool writeDeclaringType = true);

    string FormatNamespace(string rawNamespace);

    string FormatTypeInstance(ProfiledTypeInstance typeInstance, bool useTypeKeywords);
}
