/*
 * Builds and exposes the protobuf file descriptor for the ADI offset schema, which binds nine enum
 * types and no message types. The type initializer joins the Base64 pieces, decodes them to bytes
 * and hands them to the protobuf runtime with the CLR enum types to bind. The resulting descriptor
 * is cached in a static field and returned by Descriptor.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.AdiOffset {

  /// <summary>Holder for reflection information generated from Protos/ADI/offset.proto</summary>
  public static class OffsetReflection {
    #region Descriptor
    /// <summary>File descriptor for Protos/ADI/offset.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached descriptor; the first access triggers the static constructor, so no
      // caller can observe the field before it is assigned.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only by the static constructor, which the runtime runs at most once per application
    /// domain, so no locking is needed around it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// If decoding or descriptor construction throws here, the error surfaces as
    /// TypeInitializationException, and every later use of OffsetReflection fails the same way
    /// because a type initializer is not retried.
    /// </summary>
    static OffsetReflection() {
      // Concat joins the pieces first because the Base64 text is only valid as one continuous
      // string; FromBase64String throws FormatException on malformed input.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChdQcm90b3MvQURJL29mZnNldC5wcm90bxIGb2Zmc2V0Ki4KCkRpc2tPZmZz",
            "ZXQSDwoLRGlza1Vua25vd24QABIPCgtHZXREaXNrSW5mbxABKsUBChNBZGlT",
            "eXN0ZW1JbmZvT2Zmc2V0EhUKEVN5c3RlbUluZm9Vbmtub3duEAASEQoNR2V0",
            "U3lzdGVtSW5mbxABEhMKD0dldEZ1bmN0b2luTGlzdBACEhcKE1N5c3RlbURl",
            "c2t0b3BTdGF0dXMQBRIZChVHZXRWaXJ0dWFsaXphdGlvblR5cGUQBhISCg5H",
            "ZXRXYWl0UmVzdGFydBAIEhEKDVNlcmlhbE51bUluZm8QCRIUChBTeXNMaWNl",
            "bnNlU3RhdHVzEAoqhQEKDE1lbW9yeU9mZnNldBIRCg1NZW1vcnlVbmtub3du",
            "EAASEQoNR2V0TWVtb3J5SW5mbxABEhQKEEdldERvbWFpbkRlZmF1bHQQAhIR",
            "Cg1TZXRSZWFsTWVtb3J5EAMSEwoPR2V0RG9tYWluTWVub3J5EAQSEQoNU2V0",
            "SW5pdENvbmZpZxAFKk8KCUNwdU9mZnNldBIOCgpDcHVVbmtub3duEAASDgoK",
            "R2V0Q3B1SW5mbxABEhIKDkdldENwdUNvcmVMaXN0EAISDgoKU2V0UmVhbENw",
            "dRADKp4BChBTZXJpYWxQb3J0T2Zmc2V0EhUKEVNlcmlhbFBvcnRVbmtub3du",
            "EAASFQoRR2V0U2VyaWFsUG9ydExpc3QQARISCg5Jbml0U2VyaWFsUG9ydBAC",
            "EhUKEUdldFNlcmlhbFBvcnRJbmZvEAMSEQoNU2V0U2VyaWFsUG9ydBAEEh4K",
            "GlNldFNlcmlhbFBvcnREaXNwbGF5U2NyZWVuEAUqygEKCUNhbk9mZnNldBIO",
            "CgpDYW5Vbmtub3duEAASFwoTR2V0QWxsQ2FuSW50ZXJmYWNlcxABEg8KC0dl",
            "dENhblN0YXRlEAISEwoPU2V0Q2FuSW50ZXJmYWNlEAMSIgoeU2V0VHhRdWV1",
            "ZUFuZFN0YXJ0Q2FuSW50ZXJmYWNlEAQSFAoQU3RvcENhbkludGVyZmFjZRAF",
            "Eh0KGUdldENhbkRldmljZURlZmF1bHRDb25maWcQBhIVChFTdGFydENhbklu",
            "dGVyZmFjZRAHKoADChFOZXR3b3JrQ2FyZE9mZnNldBIWChJOZXR3b3JrQ2Fy",
            "ZFVua25vd24QABIWChJHZXROZXR3b3JrQ2FyZExpc3QQARISCg5HZXRJUFY0",
            "QWRkcmVzcxACEg4KCkdldEdhdGV3YXkQAxIOCgpHZXRETlNMaXN0EAQSDAoI",
            "R2V0Um91dGUQBRIUChBTZXROZXR3b3JrQ29uZmlnEAYSFgoSRGlzYWJsZU5l",
            "dHdvcmtDYXJkEAcSCwoHU2V0REhDUBAIEhIKDkVuYWJsZUV0aGVyQ0FUEAkS",
            "EwoPRGlzYWJsZUV0aGVyQ0FUEAoSIwofR2V0RGVmYXVsdE5ldHdvcmtDYXJk",
            "Q29uZmlnTGlzdBALEhEKDUNoZWNrSXBFeGlzdHMQDBIXChNHZXROZXR3b3Jr",
            "Q2FyZFN0YXRlEA0SEgoOTmV0d29ya01vbml0b3IQDhIXChNHZXRFdGhlckNB",
            "VEluZm9MaXN0EA8SFwoTSGlkZGVuQ2FyZE9wZXJhdGlvbhAQKu0BChBQY2ll",
            "RGV2aWNlT2Zmc2V0EhUKEVBjaWVEZXZjaWVVbmtub3duEAASGAoUR2V0TWFj",
            "aGluZVBjaWVEZXZpY2UQARIiCh5Jc01hY2hpbmVQY2llRGV2aWNlUGFzc3Ro",
            "cm91Z2gQAhIQCgxHZXRQY2lEZXZpY2UQAxIgChxHZXRNYWNoaW5lSW50ZXJu",
            "YWxQY2llRGV2aWNlEAQSHAoYU2V0UGNpZURldmljZVBhc3N0aHJvdWdoEAUS",
            "GQoVUGFzc3Rocm91Z2hXcmluZ0NoZWNrEAYSFwoTUmVtb3ZlTG9zdGVkRGV2",
            "aWNlcxAHKqsBChRWaXJ0dWFsTWFjaGluZU9mZnNldBIZChVWaXJ0dWFsTWFj",
            "aGluZVVua25vd24QABIXChNTdGFydFZpcnR1YWxNYWNoaW5lEAESGgoWR2V0",
            "VmlydHVhbE1hY2hpbmVTdGF0ZRACEh8KG1N0YXJ0VmlydHVhbE1hY2hpbmVC",
            "eVN0YXR1cxADEiIKHkNvbnRyb2xWaXJ0dWFsTWFjaGluZVdpdGhTdGF0ZRAE",
            "QhOqAhBQcm90b3MuQWRpT2Zmc2V0YgZwcm90bzM="));
      // The runtime pairs these enum types with the enum declarations in the data by position, so
      // the order DiskOffset, AdiSystemInfoOffset, MemoryOffset, CpuOffset, SerialPortOffset,
      // CanOffset, NetworkCardOffset, PcieDeviceOffset, VirtualMachineOffset must stay in step
      // with it. The empty array means no imported files, and the two nulls mean no extensions and
      // no messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.AdiOffset.DiskOffset), typeof(global::Protos.AdiOffset.AdiSystemInfoOffset), typeof(global::Protos.AdiOffset.MemoryOffset), typeof(global::Protos.AdiOffset.CpuOffset), typeof(global::Protos.AdiOffset.SerialPortOffset), typeof(global::Protos.AdiOffset.CanOffset), typeof(global::Protos.AdiOffset.NetworkCardOffset), typeof(global::Protos.AdiOffset.PcieDeviceOffset), typeof(global::Protos.AdiOffset.VirtualMachineOffset), }, null, null));
    }
    #endregion
  }
}

#endregion Designer generated code
