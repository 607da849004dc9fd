/*
 * Extension conversions between protobuf field values and .NET types: bytes to Guid, empty strings
 * to null and nullable TimeSpan to Duration, each giving null for absent input.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

namespace WelvoTec.Foundation.Protobuf;

internal static class ProtobufHelper
{
    public static Guid? ToGuid(this ByteString bytes)
    {
        if (bytes is null)
        {
            return null;
        }

        // The Guid span constructor needs exactly 16 bytes and throws ArgumentException otherwise,
        // including for an empty ByteString.
        return new Guid(bytes.Span);
    }

    public static string? EmptyStringToNull(this string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        return input;
    }

    public static Duration? ToDuration(this TimeSpan? timeSpan)
    {
        if (timeSpan is not { } span)
        {
            return null;
        }

        return Duration.FromTimeSpan(span);
    }
}
