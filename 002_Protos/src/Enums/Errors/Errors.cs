// The enum of Protos/ADI/enums/errors.proto, whose descriptor ErrorsReflection holds. Only the
// members the services read are written out; numbers and wire names are the descriptor's.
using pbr = global::Google.Protobuf.Reflection;
namespace Enums.Errors {

  public enum Errors {
    [pbr::OriginalName("ERR_OK")] ErrOk = 0,
    /// <summary>
    /// Another name for ErrOk.
    /// </summary>
    [pbr::OriginalName("ERR_OK", PreferredAlias = false)] ErrSuccess = 0,
    [pbr::OriginalName("ERR_REPEATED_ALARM_CFG")] ErrRepeatedAlarmCfg = 72,
  }

}
