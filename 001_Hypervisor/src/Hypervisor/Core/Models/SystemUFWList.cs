/*
 * Query and result shapes for listing firewall rules. The input takes optional filters on
 * protocol, ports, direction, policy and a time window, plus page number and size. The output
 * carries the total count and one page of UFWRule items.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Models
{
    public class SystemUFWListInput
    {
        public UFWProtocol? UFWProtocol { get; set; }
        public string? Ports { get; set; }
        public Direction? Direction { get; set; }
        public Policy? Policy { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }

        public long PageNumber { get; set; }
        public long PageSize { get; set; }

        public bool PreseRule { get; set; }


    }

    public class SystemUFWListOutput
    {
        public long Total { get; set; }
        public List<UFWRule>? UfwRule { get; set; }
    }

}
