/*
 * Holds network card message texts for missing devices or configs, list retrieval failures and IP
 * config errors, tagged NetworkCarExceptionMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// 网卡异常消息
/// </summary>
public class NetworkCarExceptionMsg : IExceptionMsg
{
    public const string NetworkCarDeviceNotExist = "网卡设备不存在";

    public const string NetworkCarConfigNotExist = "网卡配置不存在";

    public const string NetworkCarListGetError = "网卡列表获取错误";

    public const string NetworkCarConfigIPError = "网卡配置IP错误";

    /// <summary>
    /// Composite format text: {0} takes the network card device and {1} the CPU, so it needs two
    /// format arguments.
    /// </summary>
    public const string NetworkCardDeviceHasBeenConfiguredWithEthercat = "网卡设备{0}已在cpu{1}上设置EtherCAT";

    public string BusinessType => nameof(NetworkCarExceptionMsg);
}
