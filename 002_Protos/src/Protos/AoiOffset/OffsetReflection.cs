/*
 * Builds and exposes the protobuf file descriptor for the AOI offset schema, which binds five enum
 * types and no messages. On first use of the class, the static constructor decodes the Base64
 * descriptor and lets the protobuf runtime build a FileDescriptor bound to those enums. It then
 * caches the descriptor for the Descriptor property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.AoiOffset {

  /// <summary>Holder for reflection information generated from Protos/AOI/offset.proto</summary>
  public static class OffsetReflection {
    #region Descriptor
    /// <summary>File descriptor for Protos/AOI/offset.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Holds the descriptor built once by the static constructor; nothing else assigns it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static OffsetReflection() {
      // A malformed Base64 string makes FromBase64String throw FormatException, which would leave
      // the whole class unusable through TypeInitializationException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChdQcm90b3MvQU9JL29mZnNldC5wcm90bxIGb2Zmc2V0Kk8KCUNwdU9mZnNl",
            "dBIOCgpDcHVVbmtub3duEAASDgoKR2V0Q3B1SW5mbxABEhIKDkdldENwdUNv",
            "cmVMaXN0EAISDgoKU2V0UmVhbENwdRADKn8KE0FvaVN5c3RlbUluZm9PZmZz",
            "ZXQSFQoRU3lzdGVtSW5mb1Vua25vd24QABINCglDaGVja1VzZXIQAxIRCg1H",
            "ZXRTeXN0ZW1UaW1lEAQSFwoTU3lzdGVtRGVza3RvcFN0YXR1cxAFEhYKEkdl",
            "dEFPSUZ1bmN0b2luTGlzdBAHKpMBChNTeXN0ZW1PcGVyYXRlT2Zmc2V0EhgK",
            "FFN5c3RlbU9wZXJhdGVVbmtub3duEAASDgoKU3lzdGVtQ3RybBABEhEKDVN5",
            "c3RlbVRpbWVTZXQQAhINCglTeXN0ZW1OVFAQAxIRCg1TeXN0ZW1EZXNrdG9w",
            "EAQSHQoZU3lzdGVtRGVza3RvcFN0YXR1c0NoYW5nZRAFKmEKE1N5c3RlbVNl",
            "cnZpY2VPZmZzZXQSGAoUU3lzdGVtU2VydmljZVVua25vd24QABIWChJTdGFy",
            "dFN5c3RlbVNlcnZpY2UQARIYChRTeXN0ZW1TZXJ2aWNlTWFuYWdlchACKrAB",
            "ChBTeXN0ZW1GaWxlT2Zmc2V0EhUKEVN5c3RlbUZpbGVVbmtub3duEAASDgoK",
            "U3lzdGVtTG9ncxABEhYKElN5c3RlbUZpbGVUcmFuc2ZlchACEhIKDlN5c3Rl",
            "bUZpbGVMaXN0EAMSHAoYUmV0cmFuc21pc3Npb25TeXN0ZW1GaWxlEAQSGwoX",
            "U3lzdGVtRmlsZVBhZ2lhdGlvbkxpc3QQBRIOCgpGaWxlVXBsb2FkEAZCE6oC",
            "EFByb3Rvcy5Bb2lPZmZzZXRiBnByb3RvMw=="));
      // Protos.AoiOffset.CpuOffset is its own type, distinct from Protos.AdiOffset.CpuOffset. The
      // five enum types must follow the order of the enum declarations in the data, because the
      // runtime pairs them by position.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.AoiOffset.CpuOffset), typeof(global::Protos.AoiOffset.AoiSystemInfoOffset), typeof(global::Protos.AoiOffset.SystemOperateOffset), typeof(global::Protos.AoiOffset.SystemServiceOffset), typeof(global::Protos.AoiOffset.SystemFileOffset), }, null, null));
    }
    #endregion
  }
}

#endregion Designer generated code
