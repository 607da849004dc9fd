/*
 * Builds the Google.Protobuf file descriptor for the session options messages once, and exposes it
 * through a read-only static property. The static constructor joins the base64 chunks and decodes
 * them to serialized descriptor bytes. It hands those bytes to FileDescriptor.FromGeneratedCode
 * with two dependency descriptors and a tree of GeneratedClrTypeInfo entries. That tree binds two
 * enums and fourteen message classes to their parsers, property names and oneof names, so the
 * library can parse and reflect over these messages. The dependency descriptors are built before
 * this one, because they are read while this one is being constructed.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace WelvoTec.Foundation.Session.Serialization {
  /// <summary>Holder for reflection information generated from Protobuf/session.proto</summary>
  internal static partial class SessionReflection {
    #region Descriptor
    /// <summary>File descriptor for Protobuf/session.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property first runs the static constructor if it has not yet run, so callers
      // get the finished descriptor and not an unset field. The same instance is returned to every
      // caller for as long as the application domain lives.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only inside the static constructor and not changed anywhere else in this class, so
    /// it holds the single descriptor instance that Descriptor hands out.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    #pragma warning disable CA1724
    /// <summary>
    /// The runtime runs this once, before the first access to any static member of the class, and
    /// serializes that run across threads, so no locking is needed here. If any step throws, for
    /// instance on malformed base64 or on dependency metadata that does not match the decoded
    /// bytes, the error surfaces as a TypeInitializationException. Every later access to the class
    /// then fails the same way.
    /// </summary>
    static SessionReflection() {
      // The chunks form valid base64 only when joined in exactly this order with no separators
      // between them. Inserting, dropping or reordering a chunk either makes
      // Convert.FromBase64String throw a FormatException or produces bytes that no longer parse as
      // a file descriptor. Splitting the text into short literals keeps each source line bounded
      // and does not change the decoded result.
      string[] descriptorData = [
        "ChZQcm90b2J1Zi9zZXNzaW9uLnByb3RvEhJucHJvZmlsZXIucHJvdG9idWYa",
        "Hmdvb2dsZS9wcm90b2J1Zi9kdXJhdGlvbi5wcm90bxogUHJvdG9idWYvc2Vz",
        "c2lvbl9maWx0ZXJpbmcucHJvdG8i5wEKHFByb2ZpbGVyQ29uZmlndXJhdGlv",
        "bk1lc3NhZ2USXQoPc2Vzc2lvbl9vcHRpb25zGAEgAygLMkQubnByb2ZpbGVy",
        "LnByb3RvYnVmLlByb2ZpbGVyQ29uZmlndXJhdGlvbk1lc3NhZ2UuU2Vzc2lv",
        "bk9wdGlvbnNFbnRyeRpoChNTZXNzaW9uT3B0aW9uc0VudHJ5EgsKA2tleRgB",
        "IAEoCRJACgV2YWx1ZRgCIAEoCzIxLm5wcm9maWxlci5wcm90b2J1Zi5Qcm9m",
        "aWxlclNlc3Npb25PcHRpb25zTWVzc2FnZToCOAEi7QUKHVByb2ZpbGVyU2Vz",
        "c2lvbk9wdGlvbnNNZXNzYWdlEjkKDnByb2ZpbGluZ19tb2RlGAEgASgOMiEu",
        "bnByb2ZpbGVyLnByb3RvYnVmLlByb2ZpbGluZ01vZGUSOgoQcHJvZmlsZWRf",
        "bWV0aG9kcxgCIAEoDjIgLm5wcm9maWxlci5wcm90b2J1Zi5NZXRob2RGaWx0",
        "ZXISOwoPcHJvZmlsaW5nX2xldmVsGAMgASgOMiIubnByb2ZpbGVyLnByb3Rv",
        "YnVmLlByb2ZpbGluZ0xldmVsEhcKD3Byb2ZpbGluZ19mbGFncxgEIAEoBRIZ",
        "ChFzbmFwc2hvdF9pbnRlcnZhbBgFIAEoAxJFChFwcm9maWxpbmdfZmlsdGVy",
        "cxgGIAMoCzIqLm5wcm9maWxlci5wcm90b2J1Zi5Qcm9maWxpbmdGaWx0ZXJN",
        "ZXNzYWdlEiEKGXN5bWJvbF9zZWFyY2hfZGlyZWN0b3JpZXMYByADKAkSMQoO",
        "ZGV0YWNoX3RpbWVvdXQYCCABKAsyGS5nb29nbGUucHJvdG9idWYuRHVyYXRp",
        "b24SSQoOYXR0YWNoX29wdGlvbnMYECABKAsyLy5ucHJvZmlsZXIucHJvdG9i",
        "dWYuQXR0YWNoU2Vzc2lvbk9wdGlvbnNNZXNzYWdlSAASSwoPcHJvY2Vzc19v",
        "cHRpb25zGBEgASgLMjAubnByb2ZpbGVyLnByb3RvYnVmLlByb2Nlc3NTZXNz",
        "aW9uT3B0aW9uc01lc3NhZ2VIABJaChdzZXJ2aWNlX3Byb2Nlc3Nfb3B0aW9u",
        "cxgSIAEoCzI3Lm5wcm9maWxlci5wcm90b2J1Zi5TZXJ2aWNlUHJvY2Vzc1Nl",
        "c3Npb25PcHRpb25zTWVzc2FnZUgAEkcKDWlpczEwX29wdGlvbnMYEyABKAsy",
        "Li5ucHJvZmlsZXIucHJvdG9idWYuSUlTMTBTZXNzaW9uT3B0aW9uc01lc3Nh",
        "Z2VIAEIKCghzdWJfdHlwZSK7AQobQXR0YWNoU2Vzc2lvbk9wdGlvbnNNZXNz",
        "YWdlEjEKDmF0dGFjaF90aW1lb3V0GAEgASgLMhkuZ29vZ2xlLnByb3RvYnVm",
        "LkR1cmF0aW9uEl0KGWF0dGFjaF90b19wcm9jZXNzX29wdGlvbnMYECABKAsy",
        "OC5ucHJvZmlsZXIucHJvdG9idWYuQXR0YWNoVG9Qcm9jZXNzU2Vzc2lvbk9w",
        "dGlvbnNNZXNzYWdlSABCCgoIc3ViX3R5cGUiOwokQXR0YWNoVG9Qcm9jZXNz",
        "U2Vzc2lvbk9wdGlvbnNNZXNzYWdlEhMKC3Byb2Nlc3NfaWRzGAEgAygFIs4D",
        "ChxQcm9jZXNzU2Vzc2lvbk9wdGlvbnNNZXNzYWdlEmkKFWVudmlyb25tZW50",
        "X3ZhcmlhYmxlcxgBIAMoCzJKLm5wcm9maWxlci5wcm90b2J1Zi5Qcm9jZXNz",
        "U2Vzc2lvbk9wdGlvbnNNZXNzYWdlLkVudmlyb25tZW50VmFyaWFibGVzRW50",
        "cnkSUQoSZXhlY3V0YWJsZV9vcHRpb25zGBAgASgLMjMubnByb2ZpbGVyLnBy",
        "b3RvYnVmLkV4ZWN1dGFibGVTZXNzaW9uT3B0aW9uc01lc3NhZ2VIABJSChNp",
        "aXNfZXhwcmVzc19vcHRpb25zGBEgASgLMjMubnByb2ZpbGVyLnByb3RvYnVm",
        "LklJU0V4cHJlc3NTZXNzaW9uT3B0aW9uc01lc3NhZ2VIABJTChRhc3BfbmV0",
        "X2NvcmVfb3B0aW9ucxgSIAEoCzIzLm5wcm9maWxlci5wcm90b2J1Zi5Bc3BO",
        "ZXRDb3JlU2Vzc2lvbk9wdGlvbnNNZXNzYWdlSAAaOwoZRW52aXJvbm1lbnRW",
        "YXJpYWJsZXNFbnRyeRILCgNrZXkYASABKAkSDQoFdmFsdWUYAiABKAk6AjgB",
        "QgoKCHN1Yl90eXBlImgKH0V4ZWN1dGFibGVTZXNzaW9uT3B0aW9uc01lc3Nh",
        "Z2USFwoPZXhlY3V0YWJsZV9wYXRoGAEgASgJEhEKCWFyZ3VtZW50cxgCIAEo",
        "CRIZChF3b3JraW5nX2RpcmVjdG9yeRgDIAEoCSKFAgofSUlTRXhwcmVzc1Nl",
        "c3Npb25PcHRpb25zTWVzc2FnZRIZChFpbnN0YWxsX2RpcmVjdG9yeRgBIAEo",
        "CRIRCglzaXRlX25hbWUYAiABKAkSJAocYXBwbGljYXRpb25faG9zdF9jb25m",
        "aWdfcGF0aBgDIAEoCRITCgticm93c2VyX3VybBgEIAEoCRIeChZjYW5vbmlj",
        "YWxfYnJvd3Nlcl9uYW1lGAUgASgJEiEKGWlpc19leHByZXNzX3Nlc3Npb25f",
        "ZmxhZ3MYBiABKAUSIQoZYXBwbGljYXRpb25fYXNzZW1ibHlfcGF0aBgHIAEo",
        "CRITCgtlbnZpcm9ubWVudBgIIAEoCSLMAQofQXNwTmV0Q29yZVNlc3Npb25P",
        "cHRpb25zTWVzc2FnZRIXCg9leGVjdXRhYmxlX3BhdGgYASABKAkSEQoJYXJn",
        "dW1lbnRzGAIgASgJEhkKEXdvcmtpbmdfZGlyZWN0b3J5GAMgASgJEhMKC2Vu",
        "dmlyb25tZW50GAQgASgJEhgKEGFwcGxpY2F0aW9uX3VybHMYBSABKAkSEwoL",
        "YnJvd3Nlcl91cmwYBiABKAkSHgoWY2Fub25pY2FsX2Jyb3dzZXJfbmFtZRgH",
        "IAEoCSL3AQojU2VydmljZVByb2Nlc3NTZXNzaW9uT3B0aW9uc01lc3NhZ2US",
        "MgoPc2VydmljZV90aW1lb3V0GAEgASgLMhkuZ29vZ2xlLnByb3RvYnVmLkR1",
        "cmF0aW9uEkMKC2lpc19vcHRpb25zGBAgASgLMiwubnByb2ZpbGVyLnByb3Rv",
        "YnVmLklJU1Nlc3Npb25PcHRpb25zTWVzc2FnZUgAEksKD3NlcnZpY2Vfb3B0",
        "aW9ucxgRIAEoCzIwLm5wcm9maWxlci5wcm90b2J1Zi5TZXJ2aWNlU2Vzc2lv",
        "bk9wdGlvbnNNZXNzYWdlSABCCgoIc3ViX3R5cGUikwEKGElJU1Nlc3Npb25P",
        "cHRpb25zTWVzc2FnZRJCCg5wcm9maWxlZF9pdGVtcxgBIAMoCzIqLm5wcm9m",
        "aWxlci5wcm90b2J1Zi5JSVNJdGVtU2VsZWN0b3JNZXNzYWdlEhMKC2Jyb3dz",
        "ZXJfdXJsGAIgASgJEh4KFmNhbm9uaWNhbF9icm93c2VyX25hbWUYAyABKAki",
        "lQEKGklJUzEwU2Vzc2lvbk9wdGlvbnNNZXNzYWdlEkIKDnByb2ZpbGVkX2l0",
        "ZW1zGAEgAygLMioubnByb2ZpbGVyLnByb3RvYnVmLklJU0l0ZW1TZWxlY3Rv",
        "ck1lc3NhZ2USEwoLYnJvd3Nlcl91cmwYAiABKAkSHgoWY2Fub25pY2FsX2Jy",
        "b3dzZXJfbmFtZRgDIAEoCSJ3ChZJSVNJdGVtU2VsZWN0b3JNZXNzYWdlElEK",
        "FGFwcGxpY2F0aW9uX3NlbGVjdG9yGAEgASgLMjEubnByb2ZpbGVyLnByb3Rv",
        "YnVmLklJU0FwcGxpY2F0aW9uU2VsZWN0b3JNZXNzYWdlSABCCgoIc3ViX3R5",
        "cGUiTQodSUlTQXBwbGljYXRpb25TZWxlY3Rvck1lc3NhZ2USEQoJc2l0ZV9u",
        "YW1lGAEgASgJEhkKEWFwcGxpY2F0aW9uX3BhdGhzGAIgAygJIkcKHFNlcnZp",
        "Y2VTZXNzaW9uT3B0aW9uc01lc3NhZ2USFAoMc2VydmljZV9uYW1lGAEgASgJ",
        "EhEKCWFyZ3VtZW50cxgCIAEoCSpICg1Qcm9maWxpbmdNb2RlEhoKFlBST0ZJ",
        "TElOR19NT0RFX1RSQUNJTkcQABIbChdQUk9GSUxJTkdfTU9ERV9TQU1QTElO",
        "RxABKvkBCg5Qcm9maWxpbmdGbGFncxIYChRQUk9GSUxJTkdfRkxBR1NfTk9O",
        "RRAAEiQKIFBST0ZJTElOR19GTEFHU19ESVNBQkxFX0lOTElOSU5HEAESKQol",
        "UFJPRklMSU5HX0ZMQUdTX0RJU0FCTEVfT1BUSU1JWkFUSU9OUxACEisKJ1BS",
        "T0ZJTElOR19GTEFHU19QUk9GSUxFX0NISUxEX1BST0NFU1NFUxAEEiIKHlBS",
        "T0ZJTElOR19GTEFHU19VU0VfTEVHQUNZX0pJVBAIEisKJ1BST0ZJTElOR19G",
        "TEFHU19QUk9GSUxFX1RSSVZJQUxfTUVUSE9EUxAQQi2qAipOUHJvZmlsZXIu",
        "Rm91bmRhdGlvbi5TZXNzaW9uLlNlcmlhbGl6YXRpb25iBnByb3RvMw=="
      ];
      // Google.Protobuf matches this metadata to the decoded bytes by position. The dependency
      // array must list Duration and the session filtering descriptor in the order the file
      // declares its imports. Message entries must follow the file's message order, and each
      // property-name array must follow field order, or construction fails or properties bind to
      // the wrong fields. Entries carrying "SubType" declare that message's oneof. The single null
      // nested slot under ProfilerConfigurationMessage and ProcessSessionOptionsMessage is how the
      // C# generator marks map-entry types, which get no class.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(System.Convert.FromBase64String(string.Concat(descriptorData)),
          [Google.Protobuf.WellKnownTypes.DurationReflection.Descriptor, global::WelvoTec.Foundation.Session.Filtering.Serialization.SessionFilteringReflection.Descriptor],
          new pbr::GeneratedClrTypeInfo([typeof(global::WelvoTec.Foundation.Session.Serialization.ProfilingMode), typeof(global::WelvoTec.Foundation.Session.Serialization.ProfilingFlags), ], null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.ProfilerConfigurationMessage), global::WelvoTec.Foundation.Session.Serialization.ProfilerConfigurationMessage.Parser, new[]{ "SessionOptions" }, null, null, null, [null, ]),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.ProfilerSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.ProfilerSessionOptionsMessage.Parser, new[]{ "ProfilingMode", "ProfiledMethods", "ProfilingLevel", "ProfilingFlags", "SnapshotInterval", "ProfilingFilters", "SymbolSearchDirectories", "DetachTimeout", "AttachOptions", "ProcessOptions", "ServiceProcessOptions", "Iis10Options" }, new[]{ "SubType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.AttachSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.AttachSessionOptionsMessage.Parser, new[]{ "AttachTimeout", "AttachToProcessOptions" }, new[]{ "SubType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.AttachToProcessSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.AttachToProcessSessionOptionsMessage.Parser, new[]{ "ProcessIds" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.ProcessSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.ProcessSessionOptionsMessage.Parser, new[]{ "EnvironmentVariables", "ExecutableOptions", "IisExpressOptions", "AspNetCoreOptions" }, new[]{ "SubType" }, null, null, [null, ]),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.ExecutableSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.ExecutableSessionOptionsMessage.Parser, new[]{ "ExecutablePath", "Arguments", "WorkingDirectory" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.IISExpressSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.IISExpressSessionOptionsMessage.Parser, new[]{ "InstallDirectory", "SiteName", "ApplicationHostConfigPath", "BrowserUrl", "CanonicalBrowserName", "IisExpressSessionFlags", "ApplicationAssemblyPath", "Environment" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.AspNetCoreSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.AspNetCoreSessionOptionsMessage.Parser, new[]{ "ExecutablePath", "Arguments", "WorkingDirectory", "Environment", "ApplicationUrls", "BrowserUrl", "CanonicalBrowserName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.ServiceProcessSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.ServiceProcessSessionOptionsMessage.Parser, new[]{ "ServiceTimeout", "IisOptions", "ServiceOptions" }, new[]{ "SubType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.IISSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.IISSessionOptionsMessage.Parser, new[]{ "ProfiledItems", "BrowserUrl", "CanonicalBrowserName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.IIS10SessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.IIS10SessionOptionsMessage.Parser, new[]{ "ProfiledItems", "BrowserUrl", "CanonicalBrowserName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.IISItemSelectorMessage), global::WelvoTec.Foundation.Session.Serialization.IISItemSelectorMessage.Parser, new[]{ "ApplicationSelector" }, new[]{ "SubType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.IISApplicationSelectorMessage), global::WelvoTec.Foundation.Session.Serialization.IISApplicationSelectorMessage.Parser, new[]{ "SiteName", "ApplicationPaths" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Session.Serialization.ServiceSessionOptionsMessage), global::WelvoTec.Foundation.Session.Serialization.ServiceSessionOptionsMessage.Parser, new[]{ "ServiceName", "Arguments" }, null, null, null, null)
          }));
    }
    #pragma warning restore CA1724
    #endregion

  }
}

#endregion Designer generated code
