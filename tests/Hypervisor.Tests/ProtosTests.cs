/*
 * Checks the protobuf types in the assembly that holds AoiComOutput. Every descriptor holder must
 * load with a parser for each message, and every message's Descriptor must point back to its own
 * CLR type. A theory then sends one sample message per proto through a serialize-and-parse round
 * trip and compares the result with the original.
 */
using Enums.Action;
using Enums.Errors;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using HiddenNic;
using Protos.AoiCommon;
using Protos.Devices.NetworkCard;
using Protos.Devices.PcieDevice;
using Protos.Devices.SerialPort;
using Protos.OS.AdiSystem;
using Protos.OS.AoiSystem;
using Protos.OS.Desktop;
using Protos.OS.Diagnosis;
using Protos.OS.File;
using Protos.OS.FileTransfer;
using Protos.OS.Log;
using Protos.OS.Memory;
using Protos.OS.MetaOS;
using Protos.OS.Timezone;
using Protos.Services.MonitorVirt;
using Protos.Services.Sosreport;
using Xunit;
using TimeZone = Protos.OS.Timezone.TimeZone;

namespace Hypervisor.Tests;

public class ProtosTests
{
    [Fact]
    public void EveryDescriptorLoadsAndEveryMessageFindsItsOwn()
    {
        var types = typeof(AoiComOutput).Assembly.GetTypes();
        // Static classes are abstract and sealed in reflection. Only those whose names end in
        // "Reflection" are descriptor holders. The Contains check makes sure the filter matched
        // something.
        var holders = types.Where(t => t.IsAbstract && t.IsSealed && t.Name.EndsWith("Reflection")).ToList();
        Assert.Contains(typeof(DiagnosisReflection), holders);
        foreach (var holder in holders)
        {
            // Reading the static Descriptor builds the file descriptor with its dependencies.
            // Every message in it must expose a Parser.
            var file = (FileDescriptor)holder.GetProperty("Descriptor")!.GetValue(null)!;
            Assert.All(file.MessageTypes, m => Assert.NotNull(m.Parser));
        }
        foreach (var message in types.Where(t => typeof(IMessage).IsAssignableFrom(t)))
        {
            // Each IMessage type's Descriptor must name that same type as ClrType, which catches a
            // descriptor tied to the wrong class.
            var descriptor = (MessageDescriptor)message.GetProperty("Descriptor")!.GetValue(null)!;
            Assert.Equal(message, descriptor.ClrType);
        }
    }

    // One message of each .proto under 002_Protos/proto/Protos.
    public static TheoryData<IMessage> Messages => new()
    {
        new AoiComOutput { AoiErrorCode = Protos.AoiCommon.AoiErrorCode.Success },
        new DesktopStatus { Enabled = true, Status = DesktopCtrl.Restart },
        new AlarmConfigResponse { ErrorCode = Errors.ErrRepeatedAlarmCfg, AlarmConfig = { new AlarmConfig { AlarmCode = AlarmCode.CpuTempExceed } } },
        new FsOpRsp { AoiErrorCode = Protos.AoiCommon.AoiErrorCode.FileNotFound, FsInfo = new FsInfo { Path = "/tmp", Size = 5 } },
        new Protos.OS.FileTransfer.FsUploadReq { FilePath = "/a", FsChunk = new Protos.OS.FileTransfer.FsChunk { ChunkId = 2, Data = ByteString.CopyFromUtf8("x") } },
        new SystemUFWAddInput { UfwRule = new Protos.OS.AoiSystem.UFWRule { Id = 3, Direction = Protos.OS.AoiSystem.Direction.In, Ports = { "22" } } },
        new SystemTimeInput { Timezone = new TimeZoneConfig { Timezone = TimeZone.AsiaShanghai, Date = Timestamp.FromDateTime(new DateTime(2024, 1, 2, 0, 0, 0, DateTimeKind.Utc)) } },
        new SystemCtrlInput { CtrlType = SystemControlType.Reboot },
        new SystemLogsOutput { Logs = { new SystemLog { Id = 1, Type = LogFileType.Runtime, Path = "/var/log/rte" } } },
        new GetDomainMenoryOutput { MemoryConfigType = MemoryConfigType.CustomConfig, RelaMemory = 4 },
        new GetAdiFunctionList { SystemFunctionList = { AdiSystemFunction.Alarm }, ErrorCode = Errors.ErrRepeatedAlarmCfg },
        new SerialPortInfo { Key = "ttyS0", SerialPortType = SerialPortType.Rs485, DeviceType = Protos.Devices.Common.DeviceType.Expand },
        new PassthroughWarningCheckOutput { IsWarning = true, TypeList = { PassthroughWarningType.PassthroughMB } },
        new SetNetworkCardConfig { Key = "eth0", NetworkCardMode = NetworkCardMode.Manual, RouteInfoList = { new RouteInfo { Point = 1 } } },
        new MonitorRequest { Action = ActionType.TypeQuery, EndTimestamp = 100 },
        new SosreportResponse { ErrorCode = Errors.ErrRepeatedAlarmCfg },
        new ToggleHiddenNetworkInterfaceResponse { CurrentState = NetworkInterfaceState.InterfaceDisabled },
    };

    /// <summary>
    /// DisableDiscoveryEnumeration keeps xUnit from enumerating the message instances at discovery,
    /// so the whole theory runs as a single test case.
    /// </summary>
    [Theory]
    [MemberData(nameof(Messages), DisableDiscoveryEnumeration = true)]
    public void MessageSurvivesTheWire(IMessage message)
    {
        // An empty instance of the same type is filled from the bytes. Protobuf messages compare
        // by field values, so Equal fails if any field set in the sample is lost on the way.
        var copy = (IMessage)Activator.CreateInstance(message.GetType())!;
        copy.MergeFrom(message.ToByteString());
        Assert.Equal(message, copy);
    }
}
