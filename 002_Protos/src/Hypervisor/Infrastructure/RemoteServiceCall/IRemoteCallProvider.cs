using Google.Protobuf;
using System;
using System.Threading.Tasks;

namespace Hypervisor.Infrastructure.RemoteServiceCall
{
    /// <summary>
    /// 迁移自gRpc2Mqtt 或gRpc2Acp的中间件
    /// </summary>
    public interface IRemoteCallProvider
    {
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <typeparam name="TInput"></typeparam>
        /// <typeparam name="TOutput"></typeparam>
        /// <param name="idGroup"></param>
        /// <param name="offset"></param>
        /// <param name="message"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        Task<TOutput> Request<TInput, TOutput>(Enum idGroup, Enum offset, TInput message, int timeout = 2000)
            where TInput : IMessage where TOutput : IMessage<TOutput>, new();

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <typeparam name="TOutput"></typeparam>
        /// <param name="idGroup"></param>
        /// <param name="offset"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        Task<TOutput> Request<TOutput>(Enum idGroup, Enum offset, int timeout = 2000) where TOutput : IMessage<TOutput>, new();

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <typeparam name="TInput"></typeparam>
        /// <param name="idGroup"></param>
        /// <param name="offset"></param>
        /// <param name="message"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        Task<bool> Request<TInput>(Enum idGroup, Enum offset, TInput message, int timeout = 2000) where TInput : IMessage;

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="idGroup"></param>
        /// <param name="offset"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        Task<bool> Request(Enum idGroup, Enum offset, int timeout = 2000);

        /// <summary>
        /// 添加回调函数
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="offset"></param>
        /// <param name="handler"></param>
        void AddMessageHandler(Enum groupId, Enum offset, IMessageHandler handler);

        /// <summary>
        /// 删除回调函数
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="offset"></param>
        void DeleteMessageHandler(Enum groupId, Enum offset);

        /// <summary>
        /// 释放Acp
        /// </summary>
        void DisposeAcp();
    }
}
