/*
 * Carries the fields of one new firewall rule as the client sends them.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request body for a new firewall rule.
    /// </summary>
    public class AddUFWRuleInput
    {
        public UFWProtocol Protocol { get; set; }

        /// <summary>
        /// Ports starts as an empty list, while SourceIps and Description stay null when they are
        /// not sent.
        /// </summary>
        public List<string> Ports { get; set; } = [];

        public Direction Direction { get; set; }

        public Policy Policy { get; set; }

        public List<string> SourceIps { get; set; }

        public string Description { get; set; }
    }
}
