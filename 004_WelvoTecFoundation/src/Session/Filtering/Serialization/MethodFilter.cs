/*
 * Protobuf form of MethodFilter. Values 0 to 2 match the public enum, so All is what an unset
 * field reads as.
 */
namespace WelvoTec.Foundation.Session.Filtering.Serialization;

internal enum MethodFilter
{
    [Google.Protobuf.Reflection.OriginalName("METHOD_FILTER_ALL")]
    All = 0,
    [Google.Protobuf.Reflection.OriginalName("METHOD_FILTER_WITH_SOURCE_CODE")]
    WithSourceCode = 1,
    [Google.Protobuf.Reflection.OriginalName("METHOD_FILTER_CUSTOM")]
    Custom = 2,
}
