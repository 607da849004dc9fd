/*
 * A type definition or reference by raw name, name, namespace, generic arity and enclosing type.
 */
namespace WelvoTec.Foundation.Data.Metadata;

public interface ITypeDefOrRef
{
    string RawName { get; }

    string Name { get; }

    string Namespace { get; }

    int Arity { get; }

    ITypeDefOrRef? EnclosingType { get; }
}
