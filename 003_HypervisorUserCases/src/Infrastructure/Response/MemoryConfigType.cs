/*
 * Memory configuration kinds: the initial configuration or a custom one.
 */
namespace Hypervisor.UserCases.Infrastructure.Response;

public enum MemoryConfigType
{
    InitConfig,
    CustomConfig
}
