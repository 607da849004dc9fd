/*
 * Adds two recursive walks up the chain of enclosing types, shared by type definitions and type
 * references.
 */
using System;

namespace WelvoTec.Foundation.Data.Metadata;

public static class TypeDefOrRefExtensions
{
    public static int GetEnclosingArities(this ITypeDefOrRef type)
    {
        ArgumentNullException.ThrowIfNull(type);

        var enclosingType = type.EnclosingType;
        if (enclosingType == null)
        {
            return 0;
        }

        // Sums Arity over every enclosing type. Example: Inner inside Middle (arity 1) inside
        // Outer (arity 1) gives (0 + 1) + 1 = 2.
        return enclosingType.GetEnclosingArities() + enclosingType.Arity;
    }

    public static string GetFullName(this ITypeDefOrRef type)
    {
        ArgumentNullException.ThrowIfNull(type);

        var enclosingType = type.EnclosingType;
        // This is null for a top-level type. Otherwise the enclosing full name, built the same
        // way, is combined with this type's raw name.
        string enclosingTypeFullName = enclosingType?.GetFullName();

        return MetadataHelper.GetFullTypeName(enclosingTypeFullName, type.RawName);
    }
}
