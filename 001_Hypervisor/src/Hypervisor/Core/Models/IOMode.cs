/*
 * Three explicit modes; zero, the default value, is Active.
 */
namespace Hypervisor.Core.Models
{
    public enum IOMode
    {
        Active = 0,
        Inactive = 1,
        Disable = 2
    }
}
