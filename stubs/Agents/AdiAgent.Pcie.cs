// Stand-in for the ADI agent's PCIe device functions: a plain device list (each network card of the network
// stand-in with a PCI address, a built-in display card, an expansion display card, a lost expansion card), the set
// of passed-through devices, the removal of lost devices, and the passthrough warning check. A passthrough change
// waits for a restart (PCIEStatusUpdate), and a lost device is reported among the restart reasons until removed.
using Protos.Devices.PcieDevice;
using DeviceType = Protos.Devices.Common.DeviceType;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private readonly List<PciDevice> _pcieDevices = new();

    [Handlers]
    private void PcieHandlers()
    {
        lock (_netCards)
        {
            _pcieDevices.AddRange(_netCards.Values.Where(c => c.Info.DevicePath != "").Select(c => new PciDevice
            {
                Key = c.Info.DevicePath, Path = c.Info.DevicePath, Name = c.Info.NickName, Description = c.Info.InterfaceName,
                CanPassthrough = true, DeviceType = c.Info.DeviceType, PciDeviceType = PciDeviceType.NetworkCard,
                IommuGroupNum = _pcieDevices.Count + 1,
            }));
        }
        _pcieDevices.Add(new PciDevice
        {
            Key = "0000:00:02.0", Path = "0000:00:02.0", Name = "VGA", Description = "Integrated graphics",
            DeviceType = DeviceType.BuiltIn, PciDeviceType = PciDeviceType.DisplayCard, IommuGroupNum = 20,
        });
        _pcieDevices.Add(new PciDevice
        {
            Key = "0000:02:00.0", Path = "0000:02:00.0", Name = "GPU", Description = "Expansion graphics card",
            CanPassthrough = true, DeviceType = DeviceType.Expand, PciDeviceType = PciDeviceType.DisplayCard, IommuGroupNum = 21,
        });
        _pcieDevices.Add(new PciDevice
        {
            Key = "0000:03:00.0", Path = "0000:03:00.0", Name = "Serial", Description = "Expansion serial card",
            DeviceType = DeviceType.Expand, PciDeviceType = PciDeviceType.Unknown, IommuGroupNum = 22, IsLost = true,
        });

        On(AdiIdGroups.FunctionCollention.PiceDevice, AdiOffset.PcieDeviceOffset.GetMachinePcieDevice,
            () => PcieList(DeviceType.Expand));
        On(AdiIdGroups.FunctionCollention.PiceDevice, AdiOffset.PcieDeviceOffset.GetMachineInternalPcieDevice,
            () => PcieList(DeviceType.BuiltIn));
        On<PciDeviceKey, PciDevice>(AdiIdGroups.FunctionCollention.PiceDevice, AdiOffset.PcieDeviceOffset.GetPciDevice, i =>
        {
            lock (_pcieDevices)
            {
                return _pcieDevices.Single(d => d.Key == i.Key).Clone();
            }
        });
        OnBool<PciDeviceKey>(AdiIdGroups.FunctionCollention.PiceDevice, AdiOffset.PcieDeviceOffset.IsMachinePcieDevicePassthrough,
            i => PcieIsPassthrough(i.Key));
        OnBool<PciDeviceKeyListInput>(AdiIdGroups.FunctionCollention.PiceDevice, AdiOffset.PcieDeviceOffset.SetPcieDevicePassthrough, i =>
        {
            lock (_pcieDevices)
            {
                var devices = i.PciDeviceKeyList.Select(p => (p.IsPassthrough, Device: _pcieDevices.FirstOrDefault(d => d.Key == p.Key))).ToList();
                if (devices.Any(p => p.Device == null || p.Device.IsLost || (p.IsPassthrough && !p.Device.CanPassthrough)))
                {
                    return false;
                }
                devices.ForEach(p => p.Device!.IsPassthrough = p.IsPassthrough);
                AddWaitRestart(Protos.OS.AdiSystem.RestartType.PciestatusUpdate);
                return true;
            }
        });
        On<PciDeviceKeyListInput, PassthroughWarningCheckOutput>(AdiIdGroups.FunctionCollention.PiceDevice,
            AdiOffset.PcieDeviceOffset.PassthroughWringCheck, i =>
            {
                // Passing through a network card that is bound as EtherCAT takes it from the real-time side.
                var output = new PassthroughWarningCheckOutput();
                lock (_netCards)
                {
                    if (i.PciDeviceKeyList.Any(p => p.IsPassthrough
                                                    && _netCards.Values.Any(c => c.EtherCatCpu != null && c.Info.DevicePath == p.Key)))
                    {
                        output.IsWarning = true;
                        output.TypeList.Add(PassthroughWarningType.EtherCatPassthrough);
                    }
                }
                return output;
            });
        OnBool<PciDeviceKeyListInput>(AdiIdGroups.FunctionCollention.PiceDevice, AdiOffset.PcieDeviceOffset.RemoveLostedDevices, i =>
        {
            lock (_pcieDevices)
            {
                var keys = i.PciDeviceKeyList.Select(p => p.Key).ToHashSet();
                if (keys.Any(k => !_pcieDevices.Any(d => d.Key == k && d.IsLost)))
                {
                    return false;
                }
                _pcieDevices.RemoveAll(d => keys.Contains(d.Key));
                return true;
            }
        });
    }

    private PciDeviceList PcieList(DeviceType type)
    {
        var output = new PciDeviceList();
        lock (_pcieDevices)
        {
            output.PciDevice.AddRange(_pcieDevices.Where(d => d.DeviceType == type).Select(d => d.Clone()));
        }
        return output;
    }

    private bool PcieHasLost()
    {
        lock (_pcieDevices)
        {
            return _pcieDevices.Any(d => d.IsLost);
        }
    }

    private bool PcieIsPassthrough(string key)
    {
        lock (_pcieDevices)
        {
            return key != "" && _pcieDevices.Any(d => d.Key == key && d.IsPassthrough);
        }
    }
}
