using MetaHypervisor.Core.Enums;
using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 网络设备配置
    /// </summary>
    public class NetworkCardConfig
    {
        /// <summary>
        /// Name is copied into every IpAddress, Router and EthercatConfig created by the setters
        /// below.
        /// </summary>
        [MaxLength(20)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// 设置的名字，前端设置的名字
        /// </summary>
        public string DisplayName { get; set; } = string.Empty;
        /// <summary>
        /// MAC
        /// </summary>
        [MaxLength(20)]
        public string MacAddress { get; set; } = string.Empty;
        /// <summary>
        /// 网卡状态
        /// </summary>
        public NetworkCardState Status { get; set; }
        /// <summary>
        /// 设备路径，pcie设备才有
        /// </summary>
        public string? DevicePath { get; set; } = string.Empty;
        /// <summary>
        /// 是否直通
        /// </summary>
        public bool IsPassThrough { get; set; } = false;
        /// <summary>
        /// IP地址配置
        /// </summary>
        public IpV4AddressConfig? Ipv4Config { get; set; } = new();
        /// <summary>
        /// ETHERCAT配置
        /// </summary>
        public EthercatConfig? Ethercat { get; set; }
        /// <summary>
        /// 是否内部设备
        /// </summary>
        public bool IsInternalDevice { get; set; } = false;
        /// <summary>
        /// Ipv4Config starts as a new instance; the setters below use the null-forgiving operator,
        /// so setting Ipv4Config to null makes them throw NullReferenceException.
        /// </summary>
        public string? Key { get; set; } = string.Empty;

        /// <summary>
        /// 设置IPv4地址列表
        /// </summary>
        /// <param name="values">IP地址和网络掩码的元组列表</param>
        /// <returns>当前网络卡配置对象</returns>
        public NetworkCardConfig SetIPV4Address(List<(string Address, string Netmask)> values)
        {
            // Replaces the whole address list rather than merging; an empty input leaves the card
            // with no addresses.
            Ipv4Config!.Addresses = values.Select(s => new IpAddress
            {
                Name = Name,
                Address = s.Address,
                Netmask = s.Netmask
            }).ToList();
            return this;
        }

        /// <summary>
        /// 设置DNS服务器列表
        /// </summary>
        /// <param name="values">DNS服务器列表</param>
        /// <returns>当前网络卡配置对象</returns>
        public NetworkCardConfig SetDNS(List<string> values)
        {
            // Stores the caller's list instance itself, so later changes the caller makes to that
            // list also show up here.
            Ipv4Config!.Dns = values;
            return this;
        }

        /// <summary>
        /// 设置路由列表
        /// </summary>
        /// <param name="values">路由列表</param>
        /// <returns>当前网络卡配置对象</returns>
        public NetworkCardConfig SetRoute(List<(string Address, string NetMask, string GateWay, int Point)> values)
        {
            // Replaces all routes; Point is the route priority, copied through unchanged.
            Ipv4Config!.Routers = values.Select(s => new Router
            {
                Name = Name,
                Address = s.Address,
                GateWay = s.GateWay,
                Point = s.Point,
                NetMask = s.NetMask
            }).ToList();
            return this;
        }

        /// <summary>
        /// 设置EtherCAT配置
        /// </summary>
        /// <param name="bindCpu">绑定的CPU编号</param>
        /// <returns>当前网络卡配置对象</returns>
        public NetworkCardConfig SetEtherCAT(int bindCpu)
        {
            // Always builds a new enabled EtherCAT record that keeps the default cache value,
            // discarding any earlier cache setting.
            Ethercat = new EthercatConfig()
            {
                Bind = bindCpu.ToString(),
                Name = Name,
                Status = true,
            };
            return this;
        }

        /// <summary>
        /// 禁用EtherCAT
        /// </summary>
        /// <returns>当前网络卡配置对象</returns>
        public NetworkCardConfig DisableEtherCAT()
        {
            // Turning off a card that has no EtherCAT record does nothing; otherwise Bind goes
            // back to "none", so CpuManager.IsBindingEtherCATAsync no longer matches that core.
            if (Ethercat != null)
            {
                Ethercat.Status = false;
                Ethercat.Bind = "none";
            }
            return this;
        }

        /// <summary>
        /// 设置网关
        /// </summary>
        /// <param name="gateway">网关地址</param>
        /// <returns>当前网络卡配置对象</returns>
        public NetworkCardConfig SetGateway(string gateway)
        {
            Ipv4Config!.Gateway = gateway;
            return this;
        }

        /// <summary>
        /// 设置IP地址配置模式
        /// </summary>
        /// <param name="mode">IP地址配置模式</param>
        /// <returns>当前网络卡配置对象</returns>
        public NetworkCardConfig SetIpSettingMode(IpSettingMode mode)
        {
            Ipv4Config!.Mode = mode;
            return this;
        }
    }
}
