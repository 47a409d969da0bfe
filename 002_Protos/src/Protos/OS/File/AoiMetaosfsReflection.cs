/*
 * Builds and publishes the protobuf file descriptor for the metaosfs schema, which the generated
 * message classes in this namespace use for reflection and parsing. A static constructor decodes
 * an embedded base64 blob into serialized descriptor bytes and passes them, with the descriptors
 * of the two files it imports, to FileDescriptor.FromGeneratedCode. The result is stored once in a
 * private static field and read through the Descriptor property. The CLR type table binds four
 * enums and eight message classes to their parsers and property names, and protobuf matches those
 * entries by position, so their order must follow the schema's declaration order.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.File {

  /// <summary>Holder for reflection information generated from Protos/AOI/aoi_metaosfs.proto</summary>
  public static class AoiMetaosfsReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/AOI/aoi_metaosfs.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The CLR runs the static constructor before this getter's first use, so callers never see
      // the field unset; if construction throws, each access raises TypeInitializationException
      // instead.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only by the static constructor and never reassigned, so every reader shares one
    /// descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this once per application domain and serializes it across threads, so
    /// concurrent first accesses still build a single descriptor.
    /// </summary>
    static AoiMetaosfsReflection() {
      // The concatenated pieces form one base64 text, and the decoded bytes are the serialized
      // form of the schema file; editing any piece by hand changes the descriptor that every
      // message type relies on.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ch1Qcm90b3MvQU9JL2FvaV9tZXRhb3Nmcy5wcm90bxIIbWV0YW9zZnMaH2dv",
            "b2dsZS9wcm90b2J1Zi90aW1lc3RhbXAucHJvdG8aG1Byb3Rvcy9BT0kvYW9p",
            "X2NvbW1vbi5wcm90byLAAQoHRnNPcFJlcRIiCgZvcFR5cGUYASABKA4yEi5t",
            "ZXRhb3Nmcy5Gc09wVHlwZRISCgpzb3VyY2VQYXRoGAIgAygJEhIKCnRhcmdl",
            "dFBhdGgYAyABKAkSIAoGZnNUeXBlGAQgASgOMhAubWV0YW9zZnMuRnNUeXBl",
            "EhAKCHVzZXJOYW1lGAUgASgJEhMKC3Blcm1pc3Npb25zGAYgASgJEhEKCXJl",
            "Y3Vyc2l2ZRgHIAEoCBINCgVvd25lchgIIAEoCSKPAgoGRnNJbmZvEgwKBHBh",
            "dGgYASABKAkSHgoEdHlwZRgCIAEoDjIQLm1ldGFvc2ZzLkZzVHlwZRIMCgRz",
            "aXplGAMgASgEEg0KBW93bmVyGAQgASgJEg0KBWdyb3VwGAUgASgJEhMKC3Bl",
            "cm1pc3Npb25zGAYgASgJEjAKDGNyZWF0ZWRfdGltZRgHIAEoCzIaLmdvb2ds",
            "ZS5wcm90b2J1Zi5UaW1lc3RhbXASMQoNbW9kaWZpZWRfdGltZRgIIAEoCzIa",
            "Lmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXASMQoNYWNjZXNzZWRfdGltZRgJ",
            "IAEoCzIaLmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXAiWwoHRnNPcFJzcBIu",
            "Cgxhb2lFcnJvckNvZGUYASABKA4yGC5hb2lfY29tbW9uLkFvaUVycm9yQ29k",
            "ZRIgCgZmc0luZm8YAiABKAsyEC5tZXRhb3Nmcy5Gc0luZm8iGwoLRnNMaXN0",
            "SW5wdXQSDAoEUGF0aBgBIAEoCSI0CgxGc0xpc3RPdXRwdXQSJAoHRW50cmll",
            "cxgBIAMoCzITLm1ldGFvc2ZzLkZpbGVFbnRyeSKMAQoJRmlsZUVudHJ5EgwK",
            "BE5hbWUYASABKAkSDAoEVHlwZRgCIAEoCRIxCg1Nb2RpZmllZF90aW1lGAMg",
            "ASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcBITCgtQZXJtaXNzaW9u",
            "cxgEIAEoCRINCgVvd25lchgFIAEoCRIMCgRzaXplGAYgASgEIqIBChRGc1Bh",
            "Z2lhdGlvbkxpc3RJbnB1dBIMCgRQYXRoGAEgASgJEhIKClBhZ2VOdW1iZXIY",
            "AiABKAUSEAoIUGFnZVNpemUYAyABKAUSKAoHT3JkZXJCeRgEIAEoDjIXLm1l",
            "dGFvc2ZzLkZzTGlzdE9yZGVyQnkSLAoJT3JkZXJUeXBlGAUgASgOMhkubWV0",
            "YW9zZnMuRnNMaXN0T3JkZXJUeXBlIn0KFkZzUGFnaW5hdGlvbkxpc3RPdXRw",
            "dXQSDQoFVG90YWwYASABKAMSJAoHRW50cmllcxgCIAMoCzITLm1ldGFvc2Zz",
            "LkZpbGVFbnRyeRIuCgxhb2lFcnJvckNvZGUYAyABKA4yGC5hb2lfY29tbW9u",
            "LkFvaUVycm9yQ29kZSokCg9Gc0xpc3RPcmRlclR5cGUSBwoDQVNDEAASCAoE",
            "REVTQxABKksKDUZzTGlzdE9yZGVyQnkSDAoIRmlsZU5hbWUQABIQCgxNb2Rp",
            "ZmllZFRpbWUQARIMCghGaWxlVHlwZRACEgwKCEZpbGVTaXplEAMqPQoGRnNU",
            "eXBlEhAKDEZpbGVUeXBlTm9uZRAAEhAKDEZpbGVUeXBlRmlsZRABEg8KC0Zp",
            "bGVUeXBlRGlyEAIqlgEKCEZzT3BUeXBlEggKBE5PTkUQABIKCgZDUkVBVEUQ",
            "ARIKCgZERUxFVEUQAhIKCgZSRU5BTUUQAxIICgRDT1BZEAQSCwoHRVhUUkFD",
            "VBAFEgkKBUNITU9EEAYSCAoESU5GTxAHEgcKA0NVVBAIEgoKBlVQTE9BRBAJ",
            "EgwKCERPV05MT0FEEAoSDQoJQ0hLX0VYSVNUEAtCEaoCDlByb3Rvcy5PUy5G",
            "aWxlYgZwcm90bzM="));
      // Reading the Timestamp and AoiCommon descriptors in the dependency array triggers their own
      // static initialization first, so the imported types are resolved before this file's fields
      // refer to them. The null argument means the file declares no extensions. In each message
      // entry, the property names follow field order; for example, FsOpReq lists eight names for
      // its eight fields. The four trailing nulls mean no oneofs, nested enums, extensions or
      // nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, global::Protos.AoiCommon.AoiCommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.OS.File.FsListOrderType), typeof(global::Protos.OS.File.FsListOrderBy), typeof(global::Protos.OS.File.FsType), typeof(global::Protos.OS.File.FsOpType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FsOpReq), global::Protos.OS.File.FsOpReq.Parser, new[]{ "OpType", "SourcePath", "TargetPath", "FsType", "UserName", "Permissions", "Recursive", "Owner" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FsInfo), global::Protos.OS.File.FsInfo.Parser, new[]{ "Path", "Type", "Size", "Owner", "Group", "Permissions", "CreatedTime", "ModifiedTime", "AccessedTime" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FsOpRsp), global::Protos.OS.File.FsOpRsp.Parser, new[]{ "AoiErrorCode", "FsInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FsListInput), global::Protos.OS.File.FsListInput.Parser, new[]{ "Path" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FsListOutput), global::Protos.OS.File.FsListOutput.Parser, new[]{ "Entries" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FileEntry), global::Protos.OS.File.FileEntry.Parser, new[]{ "Name", "Type", "ModifiedTime", "Permissions", "Owner", "Size" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FsPagiationListInput), global::Protos.OS.File.FsPagiationListInput.Parser, new[]{ "Path", "PageNumber", "PageSize", "OrderBy", "OrderType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.File.FsPaginationListOutput), global::Protos.OS.File.FsPaginationListOutput.Parser, new[]{ "Total", "Entries", "AoiErrorCode" }, null, null, null, null)
          }));
    }
    #endregion

  }
#region Messages
#endregion
}
#endregion Designer generated code
