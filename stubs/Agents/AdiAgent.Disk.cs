// Stand-in for the ADI agent's disk function: the size and use of this machine's root file system, in KiB.
using Protos.OS.Disk;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    [Handlers]
    private void DiskHandlers()
    {
        On(AdiIdGroups.FunctionCollention.Disk, AdiOffset.DiskOffset.GetDiskInfo, () =>
        {
            var drive = new DriveInfo("/");
            var info = new GetDiskInfoOutput { TotalSize = drive.TotalSize / 1024, UsageSize = (drive.TotalSize - drive.TotalFreeSpace) / 1024 };
            CheckAlarms();
            return info;
        });
    }

    private static double DiskUsage()
    {
        var drive = new DriveInfo("/");
        return Math.Round(100.0 * (drive.TotalSize - drive.TotalFreeSpace) / drive.TotalSize, 2);
    }
}
