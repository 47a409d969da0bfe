/*
 * Builds and exposes the protobuf file descriptor for the AOI id-groups schema, whose only bound
 * type is the enum FunctionCollention in Protos.AoiIdGroups, a type separate from the ADI enum of
 * the same name. The static constructor decodes the embedded data once and caches the result for
 * the Descriptor property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.AoiIdGroups {

  /// <summary>Holder for reflection information generated from Protos/AOI/id_groups.proto</summary>
  public static class IdGroupsReflection {
    #region Descriptor
    /// <summary>File descriptor for Protos/AOI/id_groups.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static IdGroupsReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChpQcm90b3MvQU9JL2lkX2dyb3Vwcy5wcm90bxIJaWRfZ3JvdXBzKmsKEkZ1",
            "bmN0aW9uQ29sbGVudGlvbhILCgdEZWZhdWx0EAASDwoKU3lzdGVtSW5mbxCE",
            "AhISCg1TeXN0ZW1PcGVyYXRlEIUCEhIKDVN5c3RlbVNlcnZpY2UQggYSDwoK",
            "U3lzdGVtRmlsZRCBCEIVqgISUHJvdG9zLkFvaUlkR3JvdXBzYgZwcm90bzM="));
      // No dependencies, extensions or messages are registered; only the one enum type is bound to
      // the descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.AoiIdGroups.FunctionCollention), }, null, null));
    }
    #endregion

  }
}

#endregion Designer generated code
