/*
 * Supplies two fixed values: a device id, 0x21 by default, and a topic string that both GetTopic
 * and Topic return.
 */
namespace Hypervisor.Infrastructure.RemoteServiceCall;

public class AcpOptions
{
    private const int _defaultDeviceId = 0x21;
    public int DeviceId { get; } = _defaultDeviceId;

    private string _deviceManagerTopic  = "19100";
    public string GetTopic()
    {
        return _deviceManagerTopic;
    }

    public string Topic => GetTopic();
}
