/*
 * Adapters that turn an ACP Request into a callback. The generic handler parses the request's
 * ReadWriteReq.Data bytes into a new protobuf message T and passes it to its Action, and the plain
 * handler ignores the payload.
 */
using acp_idl.write;
using Google.Protobuf;

using Hypervisor.Core.Entities;

using MetaHypervisor.Core.Entities;

using Microsoft.EntityFrameworkCore.Metadata.Conventions;

using System;
using System.IO.Pipes;

namespace Hypervisor.Infrastructure.RemoteServiceCall
{
    public class MessageHandler<T> : IMessageHandler where T : IMessage, new()
    {
        public MessageHandler(Action<T> handler)
        {
            MsgEvent += handler;
        }
        private event Action<T> MsgEvent;
        public void RaiseEvent(Request request)
        {         
            // A fresh T is created for each request, so fields merged from one call never carry
            // over to the next.
            var msgData = new T();
            msgData.MergeFrom(request.ReadWriteReq.Data);
            MsgEvent.Invoke(msgData);
        }
    }
    public class MessageHandler : IMessageHandler
    {
        public MessageHandler(Action handler)
        {
            MsgEvent += handler;
        }
        public event Action MsgEvent;
        public void RaiseEvent(Request request)
        {
            MsgEvent.Invoke();
        }
    }  
}
