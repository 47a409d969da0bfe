// Stand-in for the AOI agent's desktop functions: the desktop's enable flag and last command, kept in memory, with a
// DesktopStatusChangedPublish pushed on SystemOperate/SystemDesktopStatusChange whenever the desktop stops or runs.
using Protos.OS.Desktop;

namespace Acp.Stubs.Agents;

public partial class AoiAgent
{
    private readonly object _deskLock = new();
    private bool _deskEnabled = true;
    private DesktopCtrl _deskStatus = DesktopCtrl.Start;

    [Handlers]
    private void DesktopHandlers()
    {
        On(AoiIdGroups.FunctionCollention.SystemInfo, AoiOffset.AoiSystemInfoOffset.SystemDesktopStatus, () =>
        {
            lock (_deskLock)
            {
                return new DesktopStatus { Enabled = _deskEnabled, Status = _deskStatus };
            }
        });
        On<DesktopInput, DesktopOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemDesktop, input =>
        {
            if (input.Enabled && input.Status == DesktopCtrl.Undefine)
            {
                return new DesktopOutput { IsSuccessful = false, Message = "no desktop command" };
            }
            bool wasRunning, running;
            lock (_deskLock)
            {
                wasRunning = DeskRunning();
                _deskEnabled = input.Enabled;
                // A restart ends with the desktop started again.
                _deskStatus = !input.Enabled ? DesktopCtrl.Shutdown : input.Status == DesktopCtrl.Restart ? DesktopCtrl.Start : input.Status;
                running = DeskRunning();
            }
            // A restart stops the running desktop and starts it again.
            if (wasRunning && (!running || input.Status == DesktopCtrl.Restart))
            {
                Push(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemDesktopStatusChange,
                    new DesktopStatusChangedPublish { Status = DesktopStatusChangedType.ChangedToStop });
            }
            if (running && (!wasRunning || input.Status == DesktopCtrl.Restart))
            {
                Push(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemDesktopStatusChange,
                    new DesktopStatusChangedPublish { Status = DesktopStatusChangedType.ChangedToRunning });
            }
            return new DesktopOutput { IsSuccessful = true, Message = "" };
        });
    }

    private bool DeskRunning() => _deskEnabled && _deskStatus == DesktopCtrl.Start;
}
