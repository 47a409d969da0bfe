/*
 * Lists the Aoi group identifiers under the same type name as the Adi one. SystemInfo is 260 in
 * both, but 261 and 1025 name different members in each.
 */
using Google.Protobuf.Reflection;
namespace Protos.AoiIdGroups
{
    public enum FunctionCollention
    {
        [OriginalName("Default")] Default = 0,
        [OriginalName("SystemInfo")] SystemInfo = 260,
        [OriginalName("SystemOperate")] SystemOperate = 261,
        [OriginalName("SystemService")] SystemService = 770,
        [OriginalName("SystemFile")] SystemFile = 1025,
    }
}
