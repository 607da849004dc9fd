#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace WelvoTec.Foundation.Hosting.Rpc {

  /// <summary>Holder for reflection information generated from Protobuf/hosting.proto</summary>
  internal static partial class HostingReflection {
    #region Descriptor
    /// <summary>File descriptor for Protobuf/hosting.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached descriptor without locking or null checks. Reading any static member
      // runs the static constructor first, so the field is already set here. If that constructor
      // threw, every access raises TypeInitializationException instead of returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only by the static constructor below and never reassigned elsewhere in this class.
    /// It holds the single descriptor instance that every caller of Descriptor shares.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor at most once and blocks other threads until it finishes.
    /// The dependency descriptors passed below are read through their own static properties, which
    /// triggers their type initializers first, so those schemas are built before this one. An
    /// exception anywhere here, such as a bad Base64 chunk or a dependency that fails to load,
    /// leaves the whole class unusable for the life of the process.
    /// </summary>
    static HostingReflection() {
      // string.Concat joins the chunks strictly in the order listed, and only the joined string is
      // decoded. A chunk that is dropped, reordered or edited changes the resulting bytes. Text
      // that is not valid Base64, for example with a length that is not a multiple of four or with
      // stray characters, makes Convert.FromBase64String throw FormatException during type
      // initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZQcm90b2J1Zi9ob3N0aW5nLnByb3RvEhJucHJvZmlsZXIucHJvdG9idWYa",
            "Hmdvb2dsZS9wcm90b2J1Zi93cmFwcGVycy5wcm90bxoXUHJvdG9idWYvbWV0",
            "YWRhdGEucHJvdG8aIFByb3RvYnVmL3Nlc3Npb25fZmlsdGVyaW5nLnByb3Rv",
            "IlQKGUlzUHJvZmlsaW5nRW5hYmxlZFJlcXVlc3QSNwoHcnVudGltZRgBIAEo",
            "CzImLm5wcm9maWxlci5wcm90b2J1Zi5SdW50aW1lSW5mb01lc3NhZ2UiOgoa",
            "SXNQcm9maWxpbmdFbmFibGVkUmVzcG9uc2USHAoUaXNfcHJvZmlsaW5nX2Vu",
            "YWJsZWQYASABKAgiogQKElJ1bnRpbWVJbmZvTWVzc2FnZRIZChFzeXN0ZW1f",
            "cHJvY2Vzc19pZBgBIAEoBRIXCg9leGVjdXRhYmxlX3BhdGgYAiABKAkSHgoW",
            "Y29tbWFuZF9saW5lX2FyZ3VtZW50cxgDIAMoCRIhChltYXhfcHJvZmlsZXJf",
            "aW5mb192ZXJzaW9uGAQgASgFEhcKD2Nscl9pbnN0YW5jZV9pZBgFIAEoBRI9",
            "ChBydW50aW1lX3BsYXRmb3JtGAYgASgOMiMubnByb2ZpbGVyLnByb3RvYnVm",
            "LlJ1bnRpbWVQbGF0Zm9ybRI1CgxydW50aW1lX3R5cGUYByABKA4yHy5ucHJv",
            "ZmlsZXIucHJvdG9idWYuUnVudGltZVR5cGUSFQoNbWFqb3JfdmVyc2lvbhgI",
            "IAEoBRIVCg1taW5vcl92ZXJzaW9uGAkgASgFEhQKDGJ1aWxkX251bWJlchgK",
            "IAEoBRITCgtxZmVfdmVyc2lvbhgLIAEoBRIPCgd2ZXJzaW9uGAwgASgJEl8K",
            "FWVudmlyb25tZW50X3ZhcmlhYmxlcxgNIAMoCzJALm5wcm9maWxlci5wcm90",
            "b2J1Zi5SdW50aW1lSW5mb01lc3NhZ2UuRW52aXJvbm1lbnRWYXJpYWJsZXNF",
            "bnRyeRo7ChlFbnZpcm9ubWVudFZhcmlhYmxlc0VudHJ5EgsKA2tleRgBIAEo",
            "CRINCgV2YWx1ZRgCIAEoCToCOAEiHQobR2V0U2Vzc2lvblBhcmFtZXRlcnNS",
            "ZXF1ZXN0Iq4CChxHZXRTZXNzaW9uUGFyYW1ldGVyc1Jlc3BvbnNlEhoKEnNl",
            "c3Npb25fc3RhcnRfdGltZRgBIAEoAxIZChFzbmFwc2hvdF9pbnRlcnZhbBgC",
            "IAEoAxI6ChBwcm9maWxlZF9tZXRob2RzGAMgASgOMiAubnByb2ZpbGVyLnBy",
            "b3RvYnVmLk1ldGhvZEZpbHRlchI7Cg9wcm9maWxpbmdfbGV2ZWwYBCABKA4y",
            "Ii5ucHJvZmlsZXIucHJvdG9idWYuUHJvZmlsaW5nTGV2ZWwSFwoPcHJvZmls",
            "aW5nX2ZsYWdzGAUgASgFEkUKEXByb2ZpbGluZ19maWx0ZXJzGAYgAygLMiou",
            "bnByb2ZpbGVyLnByb3RvYnVmLlByb2ZpbGluZ0ZpbHRlck1lc3NhZ2UiRwoR",
            "QWRkUHJvY2Vzc1JlcXVlc3QSGQoRc3lzdGVtX3Byb2Nlc3NfaWQYASABKAUS",
            "FwoPZXhlY3V0YWJsZV9wYXRoGAIgASgJIigKEkFkZFByb2Nlc3NSZXNwb25z",
            "ZRISCgpwcm9jZXNzX2lkGAEgASgDIoMBChBBZGRUaHJlYWRSZXF1ZXN0EhIK",
            "CnByb2Nlc3NfaWQYASABKAMSGAoQc3lzdGVtX3RocmVhZF9pZBgCIAEoBRIV",
            "Cg1jcmVhdGlvbl90aW1lGAMgASgDEioKBG5hbWUYBCABKAsyHC5nb29nbGUu",
            "cHJvdG9idWYuU3RyaW5nVmFsdWUiJgoRQWRkVGhyZWFkUmVzcG9uc2USEQoJ",
            "dGhyZWFkX2lkGAEgASgDIlgKF1VwZGF0ZVRocmVhZE5hbWVSZXF1ZXN0EhEK",
            "CXRocmVhZF9pZBgBIAEoAxIqCgRuYW1lGAIgASgLMhwuZ29vZ2xlLnByb3Rv",
            "YnVmLlN0cmluZ1ZhbHVlIhoKGFVwZGF0ZVRocmVhZE5hbWVSZXNwb25zZSK7",
            "AwoQQWRkTW9kdWxlUmVxdWVzdBIvCglmaWxlX25hbWUYASABKAsyHC5nb29n",
            "bGUucHJvdG9idWYuU3RyaW5nVmFsdWUSNgoRbW9kdWxlX3ZlcnNpb25faWQY",
            "AiABKAsyGy5nb29nbGUucHJvdG9idWYuQnl0ZXNWYWx1ZRIqCgRuYW1lGAMg",
            "ASgLMhwuZ29vZ2xlLnByb3RvYnVmLlN0cmluZ1ZhbHVlEj4KGXBvcnRhYmxl",
            "X2V4ZWN1dGFibGVfa2luZHMYBCABKAsyGy5nb29nbGUucHJvdG9idWYuSW50",
            "MzJWYWx1ZRI3ChJpbWFnZV9maWxlX21hY2hpbmUYBSABKAsyGy5nb29nbGUu",
            "cHJvdG9idWYuSW50MzJWYWx1ZRI/ChlidWlsdF9mb3JfcnVudGltZV92ZXJz",
            "aW9uGAYgASgLMhwuZ29vZ2xlLnByb3RvYnVmLlN0cmluZ1ZhbHVlEiEKGWFz",
            "c2VtYmx5X2RlZmluaXRpb25fdG9rZW4YByABKAUSNQoIbWV0YWRhdGEYCCAD",
            "KAsyIy5ucHJvZmlsZXIucHJvdG9idWYuTWV0YWRhdGFNZXNzYWdlIjsKEUFk",
            "ZE1vZHVsZVJlc3BvbnNlEhEKCW1vZHVsZV9pZBgBIAEoAxITCgtoYXNfc3lt",
            "Ym9scxgCIAEoCCJkChhBZGRNb2R1bGVNZXRhZGF0YVJlcXVlc3QSEQoJbW9k",
            "dWxlX2lkGAEgASgDEjUKCG1ldGFkYXRhGAIgAygLMiMubnByb2ZpbGVyLnBy",
            "b3RvYnVmLk1ldGFkYXRhTWVzc2FnZSIbChlBZGRNb2R1bGVNZXRhZGF0YVJl",
            "c3BvbnNlImEKEEFkZE1ldGhvZFJlcXVlc3QSEQoJbW9kdWxlX2lkGAEgASgD",
            "Eh8KF21ldGhvZF9kZWZpbml0aW9uX3Rva2VuGAIgASgFEhkKEWRlY2xhcmlu",
            "Z190eXBlX2lkGAMgASgDIiYKEUFkZE1ldGhvZFJlc3BvbnNlEhEKCW1ldGhv",
            "ZF9pZBgBIAEoAyJ1Cg5BZGRUeXBlUmVxdWVzdBIRCgltb2R1bGVfaWQYASAB",
            "KAMSHQoVdHlwZV9kZWZpbml0aW9uX3Rva2VuGAIgASgFEjEKDGJhc2VfdHlw",
            "ZV9pZBgDIAEoCzIbLmdvb2dsZS5wcm90b2J1Zi5JbnQ2NFZhbHVlIiIKD0Fk",
            "ZFR5cGVSZXNwb25zZRIPCgd0eXBlX2lkGAEgASgDInYKFkFkZFR5cGVJbnN0",
            "YW5jZVJlcXVlc3QSEQoJbW9kdWxlX2lkGAEgASgDEh0KFXR5cGVfZGVmaW5p",
            "dGlvbl90b2tlbhgCIAEoBRIqCiJnZW5lcmljX2FyZ3VtZW50X3R5cGVfaW5z",
            "dGFuY2VfaWRzGAMgAygDIjMKF0FkZFR5cGVJbnN0YW5jZVJlc3BvbnNlEhgK",
            "EHR5cGVfaW5zdGFuY2VfaWQYASABKAMihgEKHkFkZEV4Y2VwdGlvbkRlc2Ny",
            "aXB0aW9uUmVxdWVzdBI1ChB0eXBlX2luc3RhbmNlX2lkGAEgASgLMhsuZ29v",
            "Z2xlLnByb3RvYnVmLkludDY0VmFsdWUSLQoHbWVzc2FnZRgCIAEoCzIcLmdv",
            "b2dsZS5wcm90b2J1Zi5TdHJpbmdWYWx1ZSJDCh9BZGRFeGNlcHRpb25EZXNj",
            "cmlwdGlvblJlc3BvbnNlEiAKGGV4Y2VwdGlvbl9kZXNjcmlwdGlvbl9pZBgB",
            "IAEoAyJLChJBZGRTbmFwc2hvdFJlcXVlc3QSNQoIc25hcHNob3QYASABKAsy",
            "Iy5ucHJvZmlsZXIucHJvdG9idWYuU25hcHNob3RNZXNzYWdlIhUKE0FkZFNu",
            "YXBzaG90UmVzcG9uc2UixQEKD1NuYXBzaG90TWVzc2FnZRIRCgl0aHJlYWRf",
            "aWQYASABKAMSDAoEdGltZRgCIAEoAxJKChRjYWxsX3RyZWVfc3RhdGlzdGlj",
            "cxgDIAMoCzIsLm5wcm9maWxlci5wcm90b2J1Zi5DYWxsVHJlZVN0YXRpc3Rp",
            "Y01lc3NhZ2USRQoRbWV0aG9kX3N0YXRpc3RpY3MYBCADKAsyKi5ucHJvZmls",
            "ZXIucHJvdG9idWYuTWV0aG9kU3RhdGlzdGljTWVzc2FnZSKlAgoYQ2FsbFRy",
            "ZWVTdGF0aXN0aWNNZXNzYWdlEi8KCWNhbGxfdHlwZRgBIAEoDjIcLm5wcm9m",
            "aWxlci5wcm90b2J1Zi5DYWxsVHlwZRIRCgljYWxsX2RhdGEYAiABKAMSEwoL",
            "ZW50ZXJfY291bnQYAyABKAMSEwoLbGVhdmVfY291bnQYBCABKAMSGAoQZWxh",
            "cHNlZF9jcHVfdGltZRgFIAEoAxIdChVlbGFwc2VkX2Jsb2NraW5nX3RpbWUY",
            "BiABKAMSFQoNY2hpbGRfaW5kZXhlcxgHIAMoBRJLChRleGNlcHRpb25fc3Rh",
            "dGlzdGljcxgIIAMoCzItLm5wcm9maWxlci5wcm90b2J1Zi5FeGNlcHRpb25T",
            "dGF0aXN0aWNNZXNzYWdlIlIKGUV4Y2VwdGlvblN0YXRpc3RpY01lc3NhZ2US",
            "IAoYZXhjZXB0aW9uX2Rlc2NyaXB0aW9uX2lkGAEgASgDEhMKC3Rocm93X2Nv",
            "dW50GAIgASgDImoKFk1ldGhvZFN0YXRpc3RpY01lc3NhZ2USEQoJbWV0aG9k",
            "X2lkGAEgASgDEj0KDWlsX3N0YXRpc3RpY3MYAiADKAsyJi5ucHJvZmlsZXIu",
            "cHJvdG9idWYuSUxTdGF0aXN0aWNNZXNzYWdlIosBChJJTFN0YXRpc3RpY01l",
            "c3NhZ2USDgoGb2Zmc2V0GAEgASgFEhcKD3ByZXZpb3VzX29mZnNldBgCIAEo",
            "BRITCgtlbnRlcl9jb3VudBgDIAEoAxIYChBlbGFwc2VkX2NwdV90aW1lGAQg",
            "ASgDEh0KFWVsYXBzZWRfYmxvY2tpbmdfdGltZRgFIAEoAyK+AQoKTG9nUmVx",
            "dWVzdBIrCgVsZXZlbBgBIAEoDjIcLm5wcm9maWxlci5wcm90b2J1Zi5Mb2dM",
            "ZXZlbBI3CghldmVudF9pZBgCIAEoCzIlLm5wcm9maWxlci5wcm90b2J1Zi5M",
            "b2dFdmVudElkTWVzc2FnZRIPCgdtZXNzYWdlGAMgASgJEjkKCWFyZ3VtZW50",
            "cxgEIAMoCzImLm5wcm9maWxlci5wcm90b2J1Zi5Mb2dBcmd1bWVudE1lc3Nh",
            "Z2UiDQoLTG9nUmVzcG9uc2UiSwoRTG9nRXZlbnRJZE1lc3NhZ2USCgoCaWQY",
            "ASABKAUSKgoEbmFtZRgCIAEoCzIcLmdvb2dsZS5wcm90b2J1Zi5TdHJpbmdW",
            "YWx1ZSKoAQoSTG9nQXJndW1lbnRNZXNzYWdlEhQKCmJvb2xfdmFsdWUYASAB",
            "KAhIABIVCgtpbnQzMl92YWx1ZRgCIAEoBUgAEhUKC2ludDY0X3ZhbHVlGAMg",
            "ASgDSAASFQoLZmxvYXRfdmFsdWUYBCABKAJIABIWCgxkb3VibGVfdmFsdWUY",
            "BSABKAFIABIWCgxzdHJpbmdfdmFsdWUYBiABKAlIAEIHCgV2YWx1ZSIqChRX",
            "YWl0Rm9yRGV0YWNoUmVxdWVzdBISCgpwcm9jZXNzX2lkGAEgASgDIhcKFVdh",
            "aXRGb3JEZXRhY2hSZXNwb25zZSIrChVOb3RpZnlEZXRhY2hlZFJlcXVlc3QS",
            "EgoKcHJvY2Vzc19pZBgBIAEoAyIYChZOb3RpZnlEZXRhY2hlZFJlc3BvbnNl",
            "KkUKD1J1bnRpbWVQbGF0Zm9ybRIYChRSVU5USU1FX1BMQVRGT1JNX1g4NhAA",
            "EhgKFFJVTlRJTUVfUExBVEZPUk1fWDY0EAEqWAoLUnVudGltZVR5cGUSGAoU",
            "UlVOVElNRV9UWVBFX1VOS05PV04QABIYChRSVU5USU1FX1RZUEVfREVTS1RP",
            "UBABEhUKEVJVTlRJTUVfVFlQRV9DT1JFEAIqiQIKCENhbGxUeXBlEhIKDkNB",
            "TExfVFlQRV9ST09UEAASFAoQQ0FMTF9UWVBFX01FVEhPRBABEhYKEkNBTExf",
            "VFlQRV9CTE9DS0lORxACEh4KGkNBTExfVFlQRV9FWENFUFRJT05fRklMVEVS",
            "EAMSHQoZQ0FMTF9UWVBFX0pJVF9DT01QSUxBVElPThAEEiEKHUNBTExfVFlQ",
            "RV9BUFBfRE9NQUlOX0NSRUFUSU9OEAUSIQodQ0FMTF9UWVBFX0FQUF9ET01B",
            "SU5fU0hVVERPV04QBhIbChdDQUxMX1RZUEVfQVNTRU1CTFlfTE9BRBAHEhkK",
            "FUNBTExfVFlQRV9NT0RVTEVfTE9BRBAIKqcBCghMb2dMZXZlbBITCg9MT0df",
            "TEVWRUxfVFJBQ0UQABITCg9MT0dfTEVWRUxfREVCVUcQARIZChVMT0dfTEVW",
            "RUxfSU5GT1JNQVRJT04QAhIVChFMT0dfTEVWRUxfV0FSTklORxADEhMKD0xP",
            "R19MRVZFTF9FUlJPUhAEEhYKEkxPR19MRVZFTF9DUklUSUNBTBAFEhIKDkxP",
            "R19MRVZFTF9OT05FEAYykQwKD1Byb2ZpbGVyU2VydmljZRJzChJJc1Byb2Zp",
            "bGluZ0VuYWJsZWQSLS5ucHJvZmlsZXIucHJvdG9idWYuSXNQcm9maWxpbmdF",
            "bmFibGVkUmVxdWVzdBouLm5wcm9maWxlci5wcm90b2J1Zi5Jc1Byb2ZpbGlu",
            "Z0VuYWJsZWRSZXNwb25zZRJ5ChRHZXRTZXNzaW9uUGFyYW1ldGVycxIvLm5w",
            "cm9maWxlci5wcm90b2J1Zi5HZXRTZXNzaW9uUGFyYW1ldGVyc1JlcXVlc3Qa",
            "MC5ucHJvZmlsZXIucHJvdG9idWYuR2V0U2Vzc2lvblBhcmFtZXRlcnNSZXNw",
            "b25zZRJbCgpBZGRQcm9jZXNzEiUubnByb2ZpbGVyLnByb3RvYnVmLkFkZFBy",
            "b2Nlc3NSZXF1ZXN0GiYubnByb2ZpbGVyLnByb3RvYnVmLkFkZFByb2Nlc3NS",
            "ZXNwb25zZRJYCglBZGRUaHJlYWQSJC5ucHJvZmlsZXIucHJvdG9idWYuQWRk",
            "VGhyZWFkUmVxdWVzdBolLm5wcm9maWxlci5wcm90b2J1Zi5BZGRUaHJlYWRS",
            "ZXNwb25zZRJtChBVcGRhdGVUaHJlYWROYW1lEisubnByb2ZpbGVyLnByb3Rv",
            "YnVmLlVwZGF0ZVRocmVhZE5hbWVSZXF1ZXN0GiwubnByb2ZpbGVyLnByb3Rv",
            "YnVmLlVwZGF0ZVRocmVhZE5hbWVSZXNwb25zZRJYCglBZGRNb2R1bGUSJC5u",
            "cHJvZmlsZXIucHJvdG9idWYuQWRkTW9kdWxlUmVxdWVzdBolLm5wcm9maWxl",
            "ci5wcm90b2J1Zi5BZGRNb2R1bGVSZXNwb25zZRJwChFBZGRNb2R1bGVNZXRh",
            "ZGF0YRIsLm5wcm9maWxlci5wcm90b2J1Zi5BZGRNb2R1bGVNZXRhZGF0YVJl",
            "cXVlc3QaLS5ucHJvZmlsZXIucHJvdG9idWYuQWRkTW9kdWxlTWV0YWRhdGFS",
            "ZXNwb25zZRJgChFBZGRQcm9maWxlZE1ldGhvZBIkLm5wcm9maWxlci5wcm90",
            "b2J1Zi5BZGRNZXRob2RSZXF1ZXN0GiUubnByb2ZpbGVyLnByb3RvYnVmLkFk",
            "ZE1ldGhvZFJlc3BvbnNlElIKB0FkZFR5cGUSIi5ucHJvZmlsZXIucHJvdG9i",
            "dWYuQWRkVHlwZVJlcXVlc3QaIy5ucHJvZmlsZXIucHJvdG9idWYuQWRkVHlw",
            "ZVJlc3BvbnNlEmoKD0FkZFR5cGVJbnN0YW5jZRIqLm5wcm9maWxlci5wcm90",
            "b2J1Zi5BZGRUeXBlSW5zdGFuY2VSZXF1ZXN0GisubnByb2ZpbGVyLnByb3Rv",
            "YnVmLkFkZFR5cGVJbnN0YW5jZVJlc3BvbnNlEoIBChdBZGRFeGNlcHRpb25E",
            "ZXNjcmlwdGlvbhIyLm5wcm9maWxlci5wcm90b2J1Zi5BZGRFeGNlcHRpb25E",
            "ZXNjcmlwdGlvblJlcXVlc3QaMy5ucHJvZmlsZXIucHJvdG9idWYuQWRkRXhj",
            "ZXB0aW9uRGVzY3JpcHRpb25SZXNwb25zZRJeCgtBZGRTbmFwc2hvdBImLm5w",
            "cm9maWxlci5wcm90b2J1Zi5BZGRTbmFwc2hvdFJlcXVlc3QaJy5ucHJvZmls",
            "ZXIucHJvdG9idWYuQWRkU25hcHNob3RSZXNwb25zZRJGCgNMb2cSHi5ucHJv",
            "ZmlsZXIucHJvdG9idWYuTG9nUmVxdWVzdBofLm5wcm9maWxlci5wcm90b2J1",
            "Zi5Mb2dSZXNwb25zZRJkCg1XYWl0Rm9yRGV0YWNoEigubnByb2ZpbGVyLnBy",
            "b3RvYnVmLldhaXRGb3JEZXRhY2hSZXF1ZXN0GikubnByb2ZpbGVyLnByb3Rv",
            "YnVmLldhaXRGb3JEZXRhY2hSZXNwb25zZRJnCg5Ob3RpZnlEZXRhY2hlZBIp",
            "Lm5wcm9maWxlci5wcm90b2J1Zi5Ob3RpZnlEZXRhY2hlZFJlcXVlc3QaKi5u",
            "cHJvZmlsZXIucHJvdG9idWYuTm90aWZ5RGV0YWNoZWRSZXNwb25zZUIjqgIg",
            "TlByb2ZpbGVyLkZvdW5kYXRpb24uSG9zdGluZy5ScGNiBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes and resolves imported types against the dependency
      // array: the Protobuf wrappers schema, the metadata schema and the session-filtering schema.
      // The GeneratedClrTypeInfo table comes next, and its first array lists four enum types. Null
      // follows for extensions, then one entry per message in schema order, each giving the type,
      // its parser, its property names, its oneof names and its nested types. Entries are matched
      // by position, so they must follow the schema's declaration order. For example,
      // LogArgumentMessage lists six value properties and one oneof, "Value", so at most one of
      // BoolValue through StringValue is set at a time. RuntimeInfoMessage carries one null nested
      // entry, the map entry behind EnvironmentVariables, which has no CLR class. Messages with
      // null property names, such as LogResponse, have no fields.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.WrappersReflection.Descriptor, global::WelvoTec.Foundation.Data.Metadata.Serialization.MetadataReflection.Descriptor, global::WelvoTec.Foundation.Session.Filtering.Serialization.SessionFilteringReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform), typeof(global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType), typeof(global::WelvoTec.Foundation.Hosting.Rpc.CallType), typeof(global::WelvoTec.Foundation.Hosting.Rpc.LogLevel), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.IsProfilingEnabledRequest), global::WelvoTec.Foundation.Hosting.Rpc.IsProfilingEnabledRequest.Parser, new[]{ "Runtime" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.IsProfilingEnabledResponse), global::WelvoTec.Foundation.Hosting.Rpc.IsProfilingEnabledResponse.Parser, new[]{ "IsProfilingEnabled" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.RuntimeInfoMessage), global::WelvoTec.Foundation.Hosting.Rpc.RuntimeInfoMessage.Parser, new[]{ "SystemProcessId", "ExecutablePath", "CommandLineArguments", "MaxProfilerInfoVersion", "ClrInstanceId", "RuntimePlatform", "RuntimeType", "MajorVersion", "MinorVersion", "BuildNumber", "QfeVersion", "Version", "EnvironmentVariables" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.GetSessionParametersRequest), global::WelvoTec.Foundation.Hosting.Rpc.GetSessionParametersRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.GetSessionParametersResponse), global::WelvoTec.Foundation.Hosting.Rpc.GetSessionParametersResponse.Parser, new[]{ "SessionStartTime", "SnapshotInterval", "ProfiledMethods", "ProfilingLevel", "ProfilingFlags", "ProfilingFilters" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddProcessRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddProcessRequest.Parser, new[]{ "SystemProcessId", "ExecutablePath" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddProcessResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddProcessResponse.Parser, new[]{ "ProcessId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddThreadRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddThreadRequest.Parser, new[]{ "ProcessId", "SystemThreadId", "CreationTime", "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddThreadResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddThreadResponse.Parser, new[]{ "ThreadId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.UpdateThreadNameRequest), global::WelvoTec.Foundation.Hosting.Rpc.UpdateThreadNameRequest.Parser, new[]{ "ThreadId", "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.UpdateThreadNameResponse), global::WelvoTec.Foundation.Hosting.Rpc.UpdateThreadNameResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddModuleRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddModuleRequest.Parser, new[]{ "FileName", "ModuleVersionId", "Name", "PortableExecutableKinds", "ImageFileMachine", "BuiltForRuntimeVersion", "AssemblyDefinitionToken", "Metadata" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddModuleResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddModuleResponse.Parser, new[]{ "ModuleId", "HasSymbols" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddModuleMetadataRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddModuleMetadataRequest.Parser, new[]{ "ModuleId", "Metadata" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddModuleMetadataResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddModuleMetadataResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddMethodRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddMethodRequest.Parser, new[]{ "ModuleId", "MethodDefinitionToken", "DeclaringTypeId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddMethodResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddMethodResponse.Parser, new[]{ "MethodId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddTypeRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddTypeRequest.Parser, new[]{ "ModuleId", "TypeDefinitionToken", "BaseTypeId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddTypeResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddTypeResponse.Parser, new[]{ "TypeId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddTypeInstanceRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddTypeInstanceRequest.Parser, new[]{ "ModuleId", "TypeDefinitionToken", "GenericArgumentTypeInstanceIds" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddTypeInstanceResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddTypeInstanceResponse.Parser, new[]{ "TypeInstanceId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddExceptionDescriptionRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddExceptionDescriptionRequest.Parser, new[]{ "TypeInstanceId", "Message" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddExceptionDescriptionResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddExceptionDescriptionResponse.Parser, new[]{ "ExceptionDescriptionId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddSnapshotRequest), global::WelvoTec.Foundation.Hosting.Rpc.AddSnapshotRequest.Parser, new[]{ "Snapshot" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.AddSnapshotResponse), global::WelvoTec.Foundation.Hosting.Rpc.AddSnapshotResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.SnapshotMessage), global::WelvoTec.Foundation.Hosting.Rpc.SnapshotMessage.Parser, new[]{ "ThreadId", "Time", "CallTreeStatistics", "MethodStatistics" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.CallTreeStatisticMessage), global::WelvoTec.Foundation.Hosting.Rpc.CallTreeStatisticMessage.Parser, new[]{ "CallType", "CallData", "EnterCount", "LeaveCount", "ElapsedCpuTime", "ElapsedBlockingTime", "ChildIndexes", "ExceptionStatistics" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.ExceptionStatisticMessage), global::WelvoTec.Foundation.Hosting.Rpc.ExceptionStatisticMessage.Parser, new[]{ "ExceptionDescriptionId", "ThrowCount" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.MethodStatisticMessage), global::WelvoTec.Foundation.Hosting.Rpc.MethodStatisticMessage.Parser, new[]{ "MethodId", "IlStatistics" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.ILStatisticMessage), global::WelvoTec.Foundation.Hosting.Rpc.ILStatisticMessage.Parser, new[]{ "Offset", "PreviousOffset", "EnterCount", "ElapsedCpuTime", "ElapsedBlockingTime" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.LogRequest), global::WelvoTec.Foundation.Hosting.Rpc.LogRequest.Parser, new[]{ "Level", "EventId", "Message", "Arguments" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.LogResponse), global::WelvoTec.Foundation.Hosting.Rpc.LogResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.LogEventIdMessage), global::WelvoTec.Foundation.Hosting.Rpc.LogEventIdMessage.Parser, new[]{ "Id", "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.LogArgumentMessage), global::WelvoTec.Foundation.Hosting.Rpc.LogArgumentMessage.Parser, new[]{ "BoolValue", "Int32Value", "Int64Value", "FloatValue", "DoubleValue", "StringValue" }, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.WaitForDetachRequest), global::WelvoTec.Foundation.Hosting.Rpc.WaitForDetachRequest.Parser, new[]{ "ProcessId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.WaitForDetachResponse), global::WelvoTec.Foundation.Hosting.Rpc.WaitForDetachResponse.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.NotifyDetachedRequest), global::WelvoTec.Foundation.Hosting.Rpc.NotifyDetachedRequest.Parser, new[]{ "ProcessId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Hosting.Rpc.NotifyDetachedResponse), global::WelvoTec.Foundation.Hosting.Rpc.NotifyDetachedResponse.Parser, null, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
