/*
 * Network card states with explicit values; zero means the state is unknown.
 */
namespace Hypervisor.UserCases.Infrastructure.Response;

public enum NetworkCardStatus
{
    Unknown = 0,
    NoCarrier = 1,
    Disable = 2,
    Normal = 3,
    EtherCAT  = 4,
    PassThrough= 5
}
