/*
 * Lists the diagnosis offsets; an unset field of this type holds DiagnosisUnknown, its zero
 * member.
 */
using Google.Protobuf.Reflection;
namespace Protos.AdiOffset
{
    public enum DiagnosisOffset
    {
        [OriginalName("DiagnosisUnknown")] DiagnosisUnknown = 0,
        [OriginalName("AlarmConfiguration")] AlarmConfiguration = 1,
        [OriginalName("AlarmInfoReported")] AlarmInfoReported = 2,
    }
}
