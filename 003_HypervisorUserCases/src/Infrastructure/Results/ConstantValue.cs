using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.Core.Common;

/// <summary>
/// Error replies of the use cases. They live here, beside ResponseModelBase, though callers name
/// them as Core.Common.ConstantValue.
/// </summary>
public static class ConstantValue
{
    /// <summary>
    /// Each helper gives a new reply with Code -1 and its message.
    /// </summary>
    public static class ErrorCode
    {
        public static ResponseModelBase DevicedescriptionNotDefaultIpConfig() => Error("当前机器的IP不是192.168.1.200网段");

        public static ResponseModelBase IPConflict() => Error("IP地址冲突");

        public static ResponseModelBase NetworkCardAvailableConnections() => Error("网卡没有可用的连接");

        public static ResponseModelBase AcpSetIpError() => Error("网卡配置IP错误");

        private static ResponseModelBase Error(string message) => new() { Code = -1, Message = message };
    }
}
