#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.Diagnosis {

  #region Enums
  /// <summary>
  ///告警编码
  /// </summary>
  public enum AlarmCode {
    /// <summary>
    /// Codes are grouped by range; 10000 to 19999 are system alarms, so new system alarms belong
    /// inside that range.
    /// </summary>
    [pbr::OriginalName("AlarmCodeUnspecified")] Unspecified = 0,
    /// <summary>
    ///10000 - 19999系统告警
    ///CPU使用率超过
    /// </summary>
    [pbr::OriginalName("CpuUsageExceed")] CpuUsageExceed = 10001,
    /// <summary>
    ///内存使用率超过
    /// </summary>
    [pbr::OriginalName("MemoryUsageExceed")] MemoryUsageExceed = 10002,
    /// <summary>
    ///硬盘使用率超过
    /// </summary>
    [pbr::OriginalName("DiskUsageExceed")] DiskUsageExceed = 10003,
    /// <summary>
    ///底层电路板供电电压超过
    /// </summary>
    [pbr::OriginalName("BatteryVoltageExceed")] BatteryVoltageExceed = 10004,
    /// <summary>
    ///cpu温度超过
    /// </summary>
    [pbr::OriginalName("CpuTempExceed")] CpuTempExceed = 10005,
  }

  /// <summary>
  /// Numbers travel on the wire, so renumbering a member breaks peers built from the older schema.
  /// </summary>
  public enum AlarmType {
    [pbr::OriginalName("AlarmTypeTypeUnspecified")] TypeUnspecified = 0,
    /// <summary>
    ///系统告警
    /// </summary>
    [pbr::OriginalName("System")] System = 1,
    /// <summary>
    ///进程告警
    /// </summary>
    [pbr::OriginalName("Process")] Process = 2,
  }

  /// <summary>
  ///告警状态
  /// </summary>
  public enum AlarmStatus {
    /// <summary>
    /// An alarm is raised with Alarm and cleared with Clear for the same code; the zero value means
    /// neither.
    /// </summary>
    [pbr::OriginalName("AlarmStatusUnspecified")] Unspecified = 0,
    /// <summary>
    ///告警状态
    /// </summary>
    [pbr::OriginalName("AlarmStatusAlarm")] Alarm = 1,
    /// <summary>
    ///恢复告警状态
    /// </summary>
    [pbr::OriginalName("AlarmStatusClear")] Clear = 2,
  }

  #endregion

}

#endregion Designer generated code
