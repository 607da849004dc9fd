/*
 * Exact metadata names for the static and instance constructors and for the extension and
 * params-array attributes, kept as constant strings.
 */
namespace WelvoTec.Foundation.Data.StringGeneration;

static class WellKnownNames
{
    public const string StaticConstructor = ".cctor";

    public const string InstanceConstructor = ".ctor";

    public const string ExtensionAttribute = "System.Runtime.CompilerServices.ExtensionAttribute";

    public const string ParamArrayAttribute = "System.ParamArrayAttribute";
}
