/*
 * Holds PCIE message texts for lost, missing or changed devices and risky passthrough, plus labels
 * for internal, extension and lost extension devices; BusinessType returns PCIEExceptionMsg.
 * PCIEDeviceNotExist is the only text that carries a placeholder.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// PCIE异常消息
/// </summary>
public class PCIEExceptionMsg : IExceptionMsg
{
    public const string PCIEDeviceLost = "PCIE设备丢失";

    public const string InternalPCIEDevice = "内置PCIE设备";

    public const string PCIEExtensionDevice = "PCIE扩展设备";

    /// <summary>
    /// The placeholder {0} takes the device name.
    /// </summary>
    public const string PCIEDeviceNotExist = "PCIE设备:'{0}'不存在";

    public const string PCIEDeviceStatusChange = "PCIE设备状态改变";

    public const string LostPCIEExtensionDevice = "丢失的PCIE扩展设备";

    public const string PCIEDevicePassThroughHasRisk = "PCIE设备透传存在风险";

    public string BusinessType => nameof(PCIEExceptionMsg);
}
