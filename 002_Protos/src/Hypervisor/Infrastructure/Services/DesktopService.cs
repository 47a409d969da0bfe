/*
 * Translates desktop requests between the core models and the Protos.OS.Desktop messages sent
 * through the "AOI" provider. The set call goes to the SystemOperate group with a 5000 ms timeout,
 * and the status read goes to the SystemInfo group.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;

namespace Hypervisor.Infrastructure.Services;

/// <summary>
/// Starts, restarts and stops the desktop and reads its status through the "AOI" remote-call
/// provider. The core DesktopCtrl matches the protocol's value for value.
/// </summary>
public class DesktopService : IDesktopService
{
    private readonly IRemoteCallProvider callProvider;

    public DesktopService(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("AOI");
    }

    public async Task<DesktopOutput> SetSystemDesktop(DesktopInput input)
    {
        // Status crosses in both directions by numeric cast. A DesktopCtrl value added on either
        // side therefore needs the same number on the other, or it arrives as an unnamed enum
        // value.
        var result = await callProvider
            .Request<Protos.OS.Desktop.DesktopInput, Protos.OS.Desktop.DesktopOutput>(AoiIdGroups.FunctionCollention.SystemOperate,
                AoiOffset.SystemOperateOffset.SystemDesktop, new Protos.OS.Desktop.DesktopInput
                {
                    Enabled = input.Enable, Status = (Protos.OS.Desktop.DesktopCtrl)input.Status
                }, 5000);
        return new DesktopOutput { IsSuccessful = result.IsSuccessful, Message = result.Message };
    }

    public async Task<DesktopStatus> GetSystemDesktopStatus()
    {
        var result = await callProvider.Request<Protos.OS.Desktop.DesktopStatus>(AoiIdGroups.FunctionCollention.SystemInfo,
            AoiOffset.AoiSystemInfoOffset.SystemDesktopStatus);
        return new DesktopStatus { Enable = result.Enabled, DesktopCtrl = (DesktopCtrl)result.Status };
    }
}
