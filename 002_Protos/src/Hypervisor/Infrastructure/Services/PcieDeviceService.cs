/*
 * Handles PCIe device queries and passthrough changes as remote requests in the PiceDevice
 * function group, using the "ADI" keyed call provider. Each reply device is mapped onto a
 * PcieDevice by passing its fields to the constructor, converting its enums, and then setting
 * IsPassthrough separately. The two converters fall back to a default on unknown values instead of
 * throwing. The write and check methods all build a PciDeviceKeyListInput from (key, flag) pairs
 * or plain keys.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;

namespace Hypervisor.Infrastructure.Services;

public class PcieDeviceService : IPcieDeviceService
{
    public PcieDeviceService(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    private readonly IRemoteCallProvider callProvider;

    public async Task<List<PcieDevice>> GetMachinePcieDeviceAsync()
    {
        // Asks for the machine's device list with no input, then copies the repeated PciDevice
        // field into a List before projecting it.
        var output = await callProvider.Request<Protos.Devices.PcieDevice.PciDeviceList>(
            Protos.AdiIdGroups.FunctionCollention.PiceDevice,
            Protos.AdiOffset.PcieDeviceOffset.GetMachinePcieDevice);

        var list = new List<Protos.Devices.PcieDevice.PciDevice>(output.PciDevice);
        // IsPassthrough is not a constructor parameter, so it is set in an object initializer
        // after construction.
        return list.Select(x => new PcieDevice(x.Key, x.Name, x.Path, x.Parent, x.Description, x.CanPassthrough,
            DeviceTypeConverter(x.DeviceType),
            PcieDeviceTypeConverter(x.PciDeviceType), x.IommuGroupNum, x.IsLost)
        {
            IsPassthrough = x.IsPassthrough
        }).ToList();
    }

    public async Task<bool> IsMachinePcieDevicePassthroughAsync(string key)
    {
        // The provider's bool result is returned as the answer, so a failed request and "not
        // passthrough" both come back as false.
        return await callProvider.Request<Protos.Devices.PcieDevice.PciDeviceKey>(
            Protos.AdiIdGroups.FunctionCollention.PiceDevice,
            Protos.AdiOffset.PcieDeviceOffset.IsMachinePcieDevicePassthrough,
            new Protos.Devices.PcieDevice.PciDeviceKey { Key = key });
    }

    /// <summary>
    /// The two requests run one after the other. The internal devices come first and the other list
    /// is appended after them, with no removal of duplicates.
    /// </summary>
    public async Task<List<PcieDevice>> GetAllPciDeviceAsync()
    {
        var internalList = await GetMachineInternalPcieDeviceAsync();
        var expandList = await GetMachinePcieDeviceAsync();

        internalList.AddRange(expandList);

        return internalList;
    }

    public async Task<PcieDevice> GetPciDeviceAsync(string key)
    {
        var output = await callProvider.Request<Protos.Devices.PcieDevice.PciDeviceKey,
            Protos.Devices.PcieDevice.PciDevice>(
            Protos.AdiIdGroups.FunctionCollention.PiceDevice,
            Protos.AdiOffset.PcieDeviceOffset.GetPciDevice,
            new Protos.Devices.PcieDevice.PciDeviceKey { Key = key });

        return new PcieDevice(output.Key, output.Name, output.Path, output.Parent, output.Description,
                output.CanPassthrough, DeviceTypeConverter(output.DeviceType),
                PcieDeviceTypeConverter(output.PciDeviceType),
                output.IommuGroupNum, output.IsLost)
            { IsPassthrough = output.IsPassthrough };
    }

    public async Task<List<PcieDevice>> GetMachineInternalPcieDeviceAsync()
    {
        var output = await callProvider.Request<Protos.Devices.PcieDevice.PciDeviceList>(
            Protos.AdiIdGroups.FunctionCollention.PiceDevice,
            Protos.AdiOffset.PcieDeviceOffset.GetMachineInternalPcieDevice);

        var list = new List<Protos.Devices.PcieDevice.PciDevice>(output.PciDevice);
        return list.Select(x => new PcieDevice(x.Key, x.Name, x.Path, x.Parent, x.Description, x.CanPassthrough,
            DeviceTypeConverter(x.DeviceType),
            PcieDeviceTypeConverter(x.PciDeviceType),
            x.IommuGroupNum, x.IsLost)
        {
            IsPassthrough = x.IsPassthrough
        }).ToList();
    }

    /// <summary>
    /// Unrecognised protobuf device types map to Unknown instead of throwing.
    /// </summary>
    private PcieDeviceType PcieDeviceTypeConverter(Protos.Devices.PcieDevice.PciDeviceType type)
    {
        return type switch
        {
            Protos.Devices.PcieDevice.PciDeviceType.Unknown => PcieDeviceType.Unknown,
            Protos.Devices.PcieDevice.PciDeviceType.NetworkCard => PcieDeviceType.NetworkCard,
            Protos.Devices.PcieDevice.PciDeviceType.DisplayCard => PcieDeviceType.DisplayCard,
            _ => PcieDeviceType.Unknown
        };
    }

    /// <summary>
    /// Any device type other than BuiltIn or Expand maps to BuiltIn.
    /// </summary>
    private DeviceType DeviceTypeConverter(Protos.Devices.Common.DeviceType type)
    {
        return type switch
        {
            Protos.Devices.Common.DeviceType.BuiltIn => DeviceType.BuiltIn,
            Protos.Devices.Common.DeviceType.Expand => DeviceType.Expand,
            _ => DeviceType.BuiltIn
        };
    }

    /// <summary>
    /// Each tuple is (key, passthrough flag). For example, [("a", true), ("b", false)] sends two
    /// SetPassthroughParams entries in that order, and an empty list sends an empty request.
    /// </summary>
    public async Task<bool> SetPcieDevicePassthroughAsync(List<(string, bool)> values)
    {
        var input = new Protos.Devices.PcieDevice.PciDeviceKeyListInput();
        foreach (var value in values)
        {
            input.PciDeviceKeyList.Add(
                new Protos.Devices.PcieDevice.SetPassthroughParams { IsPassthrough = value.Item2, Key = value.Item1 });
        }

        return await callProvider.Request(
            Protos.AdiIdGroups.FunctionCollention.PiceDevice,
            Protos.AdiOffset.PcieDeviceOffset.SetPcieDevicePassthrough,
            input);
    }

    /// <summary>
    /// Builds the same request shape as SetPcieDevicePassthroughAsync, but sends it to the
    /// warning-check offset and reads a reply instead of a bool.
    /// </summary>
    public async Task<(bool, List<PassthroughCheckType>)> PassthroughWarningChecks(List<(string, bool)> keys)
    {
        var input = new Protos.Devices.PcieDevice.PciDeviceKeyListInput();
        foreach (var key in keys)
        {
            input.PciDeviceKeyList.Add(new Protos.Devices.PcieDevice.SetPassthroughParams
                { IsPassthrough = key.Item2, Key = key.Item1 });
        }

        var output =
            await callProvider
                .Request<Protos.Devices.PcieDevice.PciDeviceKeyListInput,
                    Protos.Devices.PcieDevice.PassthroughWarningCheckOutput>(
                    Protos.AdiIdGroups.FunctionCollention.PiceDevice,
                    Protos.AdiOffset.PcieDeviceOffset.PassthroughWringCheck, input);

        var list = new List<PassthroughCheckType>();
        foreach (var type in output.TypeList)
        {
            // Only PassthroughMB maps to a check type (EtherCatStatus); other warning types are
            // dropped, though IsWarning may still be true with an empty list.
            switch (type)
            {
                case Protos.Devices.PcieDevice.PassthroughWarningType.PassthroughMB:
                    list.Add(PassthroughCheckType.EtherCatStatus);
                    break;
            }
        }

        // The bool is the reply's IsWarning, returned as sent, next to the filtered list of check
        // types.
        return (output.IsWarning, list);
    }

    /// <summary>
    /// Reuses SetPassthroughParams but sets only Key, so IsPassthrough keeps its protobuf default
    /// of false.
    /// </summary>
    public async Task<bool> RemoveLossPcieDevice(List<string> keys)
    {
        var input = new Protos.Devices.PcieDevice.PciDeviceKeyListInput();
        foreach (var key in keys)
        {
            input.PciDeviceKeyList.Add(new Protos.Devices.PcieDevice.SetPassthroughParams { Key = key });
        }

        // This is the only request in the class that passes a fourth argument, 5000, to the
        // provider.
        return
            await callProvider.Request<Protos.Devices.PcieDevice.PciDeviceKeyListInput>(
                Protos.AdiIdGroups.FunctionCollention.PiceDevice,
                Protos.AdiOffset.PcieDeviceOffset.RemoveLostedDevices, input, 5000);
    }
}
