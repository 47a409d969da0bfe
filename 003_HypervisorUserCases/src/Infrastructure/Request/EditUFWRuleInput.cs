namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request body changing the firewall rule with the given id.
    /// </summary>
    public class EditUFWRuleInput : AddUFWRuleInput
    {
        public int Id { get; set; }
    }
}
