/*
 * Static helpers for metadata tokens and type names. They take the table index from a token, split
 * a raw type name into namespace, simple name and generic arity, and join nested type names with
 * '+'. A null or empty type name stands for ModuleTypeName.
 */
using System;
using System.Reflection.Metadata.Ecma335;
using System.Text.RegularExpressions;

namespace WelvoTec.Foundation.Data.Metadata;

internal static class MetadataHelper
{
    public static TableIndex GetTokenType(this int token)
    {
        // The top byte of a token selects the table, e.g. 0x02000005 >>> 24 gives 0x02. The
        // unsigned shift keeps high tokens from sign-extending.
        return (TableIndex)(byte)(token >>> 24);
    }

    public const string ModuleTypeName = "<Module>";

    /// <summary>
    /// Matches a backtick followed by digits, but only at the very end of the name (the generic
    /// arity suffix).
    /// </summary>
    private static readonly Regex arityRegex =
        new Regex("`\\d+$", RegexOptions.Compiled, Regex.InfiniteMatchTimeout);

    public static void ParseRawTypeName(string? rawTypeName, bool isNestedType,
        out string? @namespace, out string name, out int arity)
    {
        if (string.IsNullOrEmpty(rawTypeName))
        {
            @namespace = null;
            name = ModuleTypeName;
            arity = 0;
            return;
        }

        int startIndex;
        if (isNestedType)
        {
            // Names of nested types carry no namespace, so parsing starts at the first character.
            @namespace = null;
            startIndex = 0;
        }
        else
        {
            int index = rawTypeName.LastIndexOf('.');
            // A dot at position 0 also counts as having no namespace: for ".Foo", index is 0, the
            // namespace is null and parsing starts at 1.
            if (index < 1)
            {
                // No namespace.
                @namespace = null;
            }
            else
            {
                @namespace = rawTypeName[..index];
            }

            // When there is no dot, index is -1, so startIndex becomes 0.
            startIndex = index + 1;
        }

        var match = arityRegex.Match(rawTypeName);
        if (match.Success)
        {
            // Example: "System.Collections.Generic.List`1" gives namespace
            // "System.Collections.Generic", name "List" and arity 1.
            name = rawTypeName[startIndex..match.Index];
            arity = int.Parse(rawTypeName[(match.Index + 1)..]);
        }
        else
        {
            name = rawTypeName[startIndex..];
            arity = 0;
        }
    }

    public static string GetFullTypeName(string? enclosingTypeFullName, string? currentTypeRawName)
    {
        if (string.IsNullOrEmpty(currentTypeRawName))
        {
            currentTypeRawName = ModuleTypeName;
        }

        // Example: enclosing "Outer" and raw name "Inner" give "Outer+Inner". A null enclosing
        // name returns the raw name alone.
        if (enclosingTypeFullName != null)
        {
            return $"{enclosingTypeFullName}+{currentTypeRawName}";
        }
        else
        {
            return currentTypeRawName;
        }
    }
}
