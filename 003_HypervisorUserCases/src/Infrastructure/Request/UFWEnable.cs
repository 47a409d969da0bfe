/*
 * Request body holding a single flag that turns something on or off.
 */
namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class UFWEnable
    {
        public bool Enable { get; set; }
    }
}
