using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Query for one page of messages, filtered by title, type, time range and read state.
    /// </summary>
    public class GetMesListReqest
    {
        public int IndexPage { get; set; }

        public int PageSize { get; set; }

        public string? Title { get; set; }

        public MesType? MesType { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public MesListType MesListType { get; set; }
    }
}
