/*
 * Two ACP remote-call providers that differ only in a client label and the numeric second argument
 * passed to AcpClient. Each one subclasses AcpRemoteCallProvider and forwards its logger, options
 * and configuration unchanged to the base constructor. Each one overrides Init, which reports its
 * label through the ref parameter and returns a new AcpClient.
 */
using acp_idl.write;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Hypervisor.Core.Entities;
using MetaHypervisor.Core.Enums;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using sinsegye.acpsharp.acp;
using sinsegye.acpsharp.acp.native;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Sockets;

namespace Hypervisor.Infrastructure.RemoteServiceCall
{
    public class ADIAcpRemoteCallProvider : AcpRemoteCallProvider
    {
        public ADIAcpRemoteCallProvider(ILogger<AcpRemoteCallProvider> logger, AcpOptions options, IConfiguration configuration) : base(logger, options, configuration)
        {
        }
        /// <summary>
        /// Writes "ADI" into the caller's variable through ref, so the caller learns which label
        /// belongs to the client returned here.
        /// </summary>
        public override AcpClient Init(ref string client)
        {
            client = "ADI";
            return new AcpClient("", 504, ACPNativeMethods.ConnectionType.CLIENT_CONNECTION_NONE, true, 5000, 5000, 10485760);
        }
    }
    public class AOIAcpRemoteCallProvider : AcpRemoteCallProvider
    {
        public AOIAcpRemoteCallProvider(ILogger<AcpRemoteCallProvider> logger, AcpOptions options, IConfiguration configuration) : base(logger, options, configuration)
        {
        }
        /// <summary>
        /// Works like the ADI provider's Init, but uses the "AOI" label and 505 in place of 504.
        /// </summary>
        public override AcpClient Init(ref string client)
        {
            client = "AOI";
            return new AcpClient("", 505, ACPNativeMethods.ConnectionType.CLIENT_CONNECTION_NONE, true, 5000, 5000, 10485760);
        }
    }
}
