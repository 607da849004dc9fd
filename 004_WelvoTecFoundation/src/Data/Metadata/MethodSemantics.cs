/*
 * Stores a semantics flag set plus the token of the event or property a method belongs to, and
 * works out which of the two it is from that token's table.
 */
using System;
using System.Reflection;
using System.Reflection.Metadata.Ecma335;

namespace WelvoTec.Foundation.Data.Metadata;

public class MethodSemantics
{
    private readonly int associatedToken;

    public MethodSemantics(int associatedToken, MethodSemanticsAttributes attributes)
    {
        this.associatedToken = associatedToken;

        Attributes = attributes;
    }

    public MethodSemanticsAttributes Attributes { get; }

    /// <summary>
    /// A token from any other table throws InvalidOperationException on each read, not at
    /// construction.
    /// </summary>
    public MethodSemanticsType AssociationType
    {
        get
        {
            var type = associatedToken.GetTokenType();
            switch (type)
            {
                case TableIndex.Event:
                    return MethodSemanticsType.Event;
                case TableIndex.Property:
                    return MethodSemanticsType.Property;
            }

            throw new InvalidOperationException("Unsupported association.");
        }
    }
}
