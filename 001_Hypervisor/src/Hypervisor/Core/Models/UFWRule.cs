/*
 * Defines a firewall rule record and a start/end port pair. UFWRule keeps its port as text, next
 * to protocol, direction, policy, description, source address, update time and the flags
 * DefaultRule, PreseRule and Elable.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Models
{
    public class PortRange
    {
        public uint Start { get; set; }
        public uint End { get; set; }
    }

    public class UFWRule
    {
        public int Id { get; set; }
        public UFWProtocol UFWProtocol { get; set; }
        public Direction Direction { get; set; }
        public Policy Policy { get; set; }
        public string? Description { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string? Port { get; set; }
        public bool DefaultRule { get; set; }
        public string? SourceIp { get; set; }
        public bool PreseRule { get; set; }
        public bool Elable { get; set; }
    }
}
