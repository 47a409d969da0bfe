namespace Hypervisor.Infrastructure.RemoteServiceCall
{
    /// <summary>
    /// 消息回调
    /// </summary>
    public interface IMessageHandler
    {
        /// <summary>
        /// 触发事件
        /// </summary>
        /// <param name="request"></param>
        void RaiseEvent(acp_idl.write.Request request);
    }
}
