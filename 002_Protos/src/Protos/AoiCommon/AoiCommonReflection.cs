/*
 * Builds and exposes the protobuf reflection descriptor for the AoiCommon proto file. The static
 * constructor decodes an embedded base64 serialized descriptor once and links it to the generated
 * AoiErrorCode enum and the AoiComOutput message, with that message's parser and its single
 * AoiErrorCode property, so Google.Protobuf can reflect over and parse these types.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.AoiCommon {

#region Messages
public static class AoiCommonReflection {

  #region Descriptor
  /// <summary>
  /// Only the static constructor assigns this field, and the runtime runs that constructor before
  /// Descriptor is first read, so the getter never returns it unassigned.
  /// </summary>
  private static pbr::FileDescriptor descriptor;
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  static AoiCommonReflection() {
    // The empty dependency array means this proto file imports no others. Generated types are
    // matched to the descriptor by position, so the enum and message entries must follow its
    // declaration order.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(
        "ChtQcm90b3MvQU9JL2FvaV9jb21tb24ucHJvdG8SCmFvaV9jb21tb24iPgoM" +
        "QW9pQ29tT3V0cHV0Ei4KDGFvaUVycm9yQ29kZRgBIAEoDjIYLmFvaV9jb21t" +
        "b24uQW9pRXJyb3JDb2RlKqEFCgxBb2lFcnJvckNvZGUSCAoETk9ORRAAEgsK" +
        "B1NVQ0NFU1MQARIKCgZGQUlMRUQQAhIRCg1OT19QRVJNSVNTSU9OEAMSEgoO" +
        "RklMRV9OT1RfRk9VTkQQBBIXChNESVJFQ1RPUllfTk9UX0ZPVU5EEAUSFwoT" +
        "RklMRV9BTFJFQURZX0VYSVNUUxAGEhwKGERJUkVDVE9SWV9BTFJFQURZX0VY" +
        "SVNUUxAHEhUKEUlOVkFMSURfRklMRV9QQVRIEAgSGQoVRklMRV9PUEVSQVRJ" +
        "T05fRkFJTEVEEAkSEQoNT1VUX09GX01FTU9SWRAKEg0KCURJU0tfRlVMTBAL" +
        "EhQKEEZJTEVfUkVBRF9GQUlMRUQQDBIVChFGSUxFX1dSSVRFX0ZBSUxFRBAN" +
        "EhsKF1VOU1VQUE9SVEVEX0ZJTEVfRk9STUFUEA4SGQoVRElSRUNUT1JZX1JF" +
        "QURfRkFJTEVEEA8SDQoJVVBMT0FESU5HEBASFwoTTUlTU19GSUxFX0FMTF9D" +
        "SFVOSxAREhgKFE1JU1NfRklMRV9QQVJUX0NIVU5LEBISEAoMVVBMT0FEX1JF" +
        "U0VUEBMSHwobUEFSRU5UX0RJUkVDVE9SWV9OT1RfRVhJU1RTEBQSGQoVTUlT" +
        "U19QQVJBTV9TT1VSQ0VQQVRIEBUSEAoMQ0hNT0RfRkFJTEVEEBYSFgoSTUlT" +
        "U19QQVJBTV9GU09QUkVREBcSEAoMQ0hPV05fRkFJTEVEEBgSEAoMTk9fUkVD" +
        "VVJTSVZFEBkSDgoKUFJPQ0VTU0lORxAaEhYKEkNBTExfU1lTVEVNX0ZBSUxF" +
        "RBAbEhUKEVBBUlNFX1BBUk1fRkFJTEVEEBwSEAoMSU5WQUxJRF9QQVJNEB0S" +
        "DwoLREJfT1BfRVJST1IQHkITqgIQUHJvdG9zLkFvaUNvbW1vbmIGcHJvdG8z"),
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(new[] { typeof(global::Protos.AoiCommon.AoiErrorCode), }, null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.AoiCommon.AoiComOutput), global::Protos.AoiCommon.AoiComOutput.Parser, new[] { "AoiErrorCode" }, null, null, null, null)
        }));
  }
  #endregion
}
#endregion Messages
}

#endregion Designer generated code
