/*
 * Lists the Aoi system operation offsets, 0 to 13 with no gaps. UFW export and import take 12 and
 * 13, after SystemPing at 11, so the UFW members do not form one contiguous run.
 */
using Google.Protobuf.Reflection;
namespace Protos.AoiOffset
{
    public enum SystemOperateOffset
    {
        [OriginalName("SystemOperateUnknown")] SystemOperateUnknown = 0,
        [OriginalName("SystemCtrl")] SystemCtrl = 1,
        [OriginalName("SystemTimeSet")] SystemTimeSet = 2,
        [OriginalName("SystemNTP")] SystemNtp = 3,
        [OriginalName("SystemDesktop")] SystemDesktop = 4,
        [OriginalName("SystemDesktopStatusChange")] SystemDesktopStatusChange = 5,
        /// <summary>
        /// From here on, the C# names lower-case the "UFW" of their proto names, as in
        /// SystemUfwctrl for "SystemUFWCtrl"; likewise SystemNtp carries the proto name
        /// "SystemNTP".
        /// </summary>
        [OriginalName("SystemUFWCtrl")] SystemUfwctrl = 6,
        [OriginalName("SystemUFWSearch")] SystemUfwsearch = 7,
        [OriginalName("SystemUFWEdit")] SystemUfwedit = 8,
        [OriginalName("SystemUFWDelete")] SystemUfwdelete = 9,
        [OriginalName("SystemUFWAdd")] SystemUfwadd = 10,
        [OriginalName("SystemPing")] SystemPing = 11,
        [OriginalName("SystemUFWExport")] SystemUfwexport = 12,
        [OriginalName("SystemUFWImport")] SystemUfwimport = 13,
    }
}
