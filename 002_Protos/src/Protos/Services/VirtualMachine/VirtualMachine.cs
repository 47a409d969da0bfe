#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Protos.Services.VirtualMachine {

  #region Enums
  /// <summary>
  ///当前状态，可以是运行(Running)、暂停(Paused)、关机(ShutOff)。
  /// </summary>
  public enum VirtualMachineStatus {
    /// <summary>
    ///无状态
    /// </summary>
    [pbr::OriginalName("NONE")] None = 0,
    /// <summary>
    ///启动运行中
    /// </summary>
    [pbr::OriginalName("Running")] Running = 1,
    /// <summary>
    ///暂停
    /// </summary>
    [pbr::OriginalName("Paused")] Paused = 2,
    /// <summary>
    ///关机
    /// </summary>
    [pbr::OriginalName("ShutOff")] ShutOff = 3,
  }

  /// <summary>
  ///虚拟机状态
  /// </summary>
  public enum VirtualMachineState {
    /// <summary>
    /// This enum carries commands sent to a machine, while VirtualMachineStatus reports its state;
    /// zero means no command.
    /// </summary>
    [pbr::OriginalName("None")] None = 0,
    /// <summary>
    ///启动
    /// </summary>
    [pbr::OriginalName("Start")] Start = 1,
    /// <summary>
    ///停止
    /// </summary>
    [pbr::OriginalName("Stop")] Stop = 2,
    /// <summary>
    ///重启
    /// </summary>
    [pbr::OriginalName("Restart")] Restart = 3,
  }

  #endregion

}

#endregion Designer generated code
