/*
 * Builds and exposes the protobuf file descriptor for the AOI system schema, which depends on the
 * well-known Timestamp schema and binds three enum types and seven message types. The messages
 * cover system info output, the function list, a user and password check, and service manage and
 * search inputs and outputs. The static constructor decodes the embedded descriptor and resolves
 * it against the Timestamp descriptor. It then binds each generated message class to its parser
 * and property names, caching the result for the Descriptor property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.AoiSystem {

  /// <summary>Holder for reflection information generated from Protos/AOI/system.proto</summary>
  public static class SystemReflection {
    #region Descriptor
    /// <summary>File descriptor for Protos/AOI/system.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The first read runs the static constructor, so the value returned is never the unassigned
      // field.
      get { return descriptor; }
    }
    /// <summary>
    /// Cached once by the static constructor and never reassigned afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs at most once per application domain. If it fails, every later access to
    /// SystemReflection throws TypeInitializationException, because the initializer is not retried.
    /// </summary>
    static SystemReflection() {
      // The bytes must be decoded before FromGeneratedCode, which parses them as a serialized file
      // descriptor; a malformed string throws FormatException here.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChdQcm90b3MvQU9JL3N5c3RlbS5wcm90bxIOc2luc2VneWVTeXN0ZW0aH2dv",
            "b2dsZS9wcm90b2J1Zi90aW1lc3RhbXAucHJvdG8ilQEKE0dldFN5c3RlbUlu",
            "Zm9PdXRwdXQSEAoISG9zdE5hbWUYASABKAkSEwoLTWFjaGluZVR5cGUYAiAB",
            "KAkSFAoMU2VyaWFsTnVtYmVyGAMgASgJEhIKClJ0ZVZlcnNpb24YBCABKAkS",
            "LQoJU3RhcnRUaW1lGAUgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFt",
            "cCJTChJHZXRBb2lGdW5jdGlvbkxpc3QSPQoSU3lzdGVtRnVuY3Rpb25MaXN0",
            "GAEgAygOMiEuc2luc2VneWVTeXN0ZW0uQW9pU3lzdGVtRnVuY3Rpb24iPAoW",
            "Q2hlY2tVc2VyUGFzc3dvcmRJbnB1dBIQCgh1c2VyTmFtZRgBIAEoCRIQCghw",
            "YXNzd29yZBgCIAEoCSJwChlTeXN0ZW1TZXJ2aWNlTWFuYWdlcklucHV0EhMK",
            "C1NlcnZpY2VOYW1lGAEgASgJEj4KElNlcnZpY2VNYW5hZ2VyVHlwZRgCIAEo",
            "DjIiLnNpbnNlZ3llU3lzdGVtLlNlcnZpY2VNYW5hZ2VyVHlwZSJAChpTeXN0",
            "ZW1TZXJ2aWNlTWFuYWdlck91dHB1dBIRCglJc1N1Y2Nlc3MYASABKAgSDwoH",
            "TWVzc2FnZRgCIAEoCSJtChhTeXN0ZW1TZXJ2aWNlU2VhcmNoSW5wdXQSEwoL",
            "U2VydmljZU5hbWUYASABKAkSPAoRU2VydmljZVNlYXJjaFR5cGUYAiABKA4y",
            "IS5zaW5zZWd5ZVN5c3RlbS5TZXJ2aWNlU2VhcmNoVHlwZSJjChlTeXN0ZW1T",
            "ZXJ2aWNlU2VhcmNoT3V0cHV0EhEKCUlzU3VjY2VzcxgBIAEoCBIPCgdNZXNz",
            "YWdlGAIgASgJEg8KB0lzRXhpc3QYAyABKAgSEQoJSXNSdW5uaW5nGAQgASgI",
            "KmoKEUFvaVN5c3RlbUZ1bmN0aW9uEggKBE5PTkUQABIVChFEdWFsRG9tYWlu",
            "TWFuYWdlchAHEhMKD1RpbWVab25lTWFuYWdlchAIEg8KC0ZpbGVNYW5hZ2Vy",
            "EAkSDgoKTG9nTWFuYWdlchAKKoEBChJTZXJ2aWNlTWFuYWdlclR5cGUSGgoW",
            "U2VydmljZU1hbmFnZXJUeXBlTm9uZRAAEgkKBVN0YXJ0EAESCAoEU3RvcBAC",
            "EgsKB1Jlc3RhcnQQAxILCgdEaXNhYmxlEAQSCgoGRW5hYmxlEAUSCAoETWFz",
            "axAGEgoKBlVubWFzaxAHKkoKEVNlcnZpY2VTZWFyY2hUeXBlEhkKFVNlcnZp",
            "Y2VTZWFyY2hUeXBlTm9uZRAAEgsKB0lzRXhpc3QQARINCglJc1J1bm5pbmcQ",
            "AkIWqgITUHJvdG9zLk9TLkFvaVN5c3RlbWIGcHJvdG8z"));
      // The Timestamp descriptor is passed as a dependency so that Timestamp-typed fields can
      // resolve, and reading it here initializes TimestampReflection first. Enum types and message
      // entries are matched to the declarations in the data by position. Each message entry
      // supplies its static Parser and its property names in field order; for example,
      // GetSystemInfoOutput lists five: HostName, MachineType, SerialNumber, RteVersion and
      // StartTime. The four trailing nulls in each entry mean no oneofs, nested enums, extensions
      // or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.OS.AoiSystem.AoiSystemFunction), typeof(global::Protos.OS.AoiSystem.ServiceManagerType), typeof(global::Protos.OS.AoiSystem.ServiceSearchType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.AoiSystem.GetSystemInfoOutput), global::Protos.OS.AoiSystem.GetSystemInfoOutput.Parser, new[]{ "HostName", "MachineType", "SerialNumber", "RteVersion", "StartTime" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.AoiSystem.GetAoiFunctionList), global::Protos.OS.AoiSystem.GetAoiFunctionList.Parser, new[]{ "SystemFunctionList" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.AoiSystem.CheckUserPasswordInput), global::Protos.OS.AoiSystem.CheckUserPasswordInput.Parser, new[]{ "UserName", "Password" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.AoiSystem.SystemServiceManagerInput), global::Protos.OS.AoiSystem.SystemServiceManagerInput.Parser, new[]{ "ServiceName", "ServiceManagerType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.AoiSystem.SystemServiceManagerOutput), global::Protos.OS.AoiSystem.SystemServiceManagerOutput.Parser, new[]{ "IsSuccess", "Message" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.AoiSystem.SystemServiceSearchInput), global::Protos.OS.AoiSystem.SystemServiceSearchInput.Parser, new[]{ "ServiceName", "ServiceSearchType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.AoiSystem.SystemServiceSearchOutput), global::Protos.OS.AoiSystem.SystemServiceSearchOutput.Parser, new[]{ "IsSuccess", "Message", "IsExist", "IsRunning" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
