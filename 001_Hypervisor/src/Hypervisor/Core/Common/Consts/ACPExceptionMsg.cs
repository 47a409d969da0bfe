/*
 * Holds the message texts for ACP interface request errors and unimplemented ACP functions, tagged
 * with business type ACPExceptionMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// ACP异常消息
/// </summary>
public class ACPExceptionMsg : IExceptionMsg
{
    public const string ACPInterfaceRequestError = "ACP接口请求错误";

    public const string ACPInterfaceFunctionNotImplemented = "ACP接口功能未实现";

    string IExceptionMsg.BusinessType => nameof(ACPExceptionMsg);
}
