namespace Hypervisor.Core.Enums;

/// <summary>
/// 第五网口
/// </summary>
public enum Direction
{
    /// <summary>
    /// NONE
    /// </summary>
    Direction_None = 0,

    /// <summary>
    /// ALL
    /// </summary>
    Direction_All,

    /// <summary>
    /// TO IPC
    /// </summary>
    Direction_In,

    /// <summary>
    /// TO EXTERNAL
    /// </summary>
    Direction_Out
}
