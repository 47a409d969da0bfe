/*
 * Builds and exposes the protobuf file descriptor for the ADI id-groups schema, which binds a
 * single enum type, FunctionCollention, and no messages. The static constructor decodes the
 * embedded Base64 descriptor once and stores it in a private field, and the Descriptor property
 * returns that field.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.AdiIdGroups {

  /// <summary>Holder for reflection information generated from Protos/ADI/id_groups.proto</summary>
  public static class IdGroupsReflection {
    #region Descriptor
    /// <summary>File descriptor for Protos/ADI/id_groups.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property first runs the static constructor, so callers get either a fully
      // built descriptor or a TypeInitializationException.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static IdGroupsReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChpQcm90b3MvQURJL2lkX2dyb3Vwcy5wcm90bxIJaWRfZ3JvdXBzKq0BChJG",
            "dW5jdGlvbkNvbGxlbnRpb24SCwoHRGVmYXVsdBAAEgkKBERpc2sQgQISCwoG",
            "TWVtb3J5EIICEggKA0NwdRCDAhIPCgpTeXN0ZW1JbmZvEIQCEg8KClNlcmlh",
            "bFBvcnQQgQQSDgoJQ2FuRGV2aWNlEIIEEhAKC05ldFdvcmtDYXJkEIMEEg8K",
            "ClBpY2VEZXZpY2UQhAQSEwoOVmlydHVhbE1hY2hpbmUQgQZCFaoCElByb3Rv",
            "cy5BZGlJZEdyb3Vwc2IGcHJvdG8z"));
      // The empty dependency array means this schema imports no other proto file, and the two
      // nulls mean no extensions and no message types are registered.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.AdiIdGroups.FunctionCollention), }, null, null));
    }
    #endregion

  }
}

#endregion Designer generated code
