using Hypervisor.Infrastructure;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

// The stand-in agents are process-wide singletons: tests that change their state run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hypervisor.Tests;

/// <summary>
/// The infrastructure services as the program registers them, over the in-process stand-in agents.
/// </summary>
public static class TestServices
{
    private static readonly Lazy<ServiceProvider> Provider = new(() =>
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        services.AddSingleton<AcpOptions>();
        services.AddKeyedSingleton<IRemoteCallProvider, ADIAcpRemoteCallProvider>("ADI");
        services.AddKeyedSingleton<IRemoteCallProvider, AOIAcpRemoteCallProvider>("AOI");
        services.AddInfrastructure();
        return services.BuildServiceProvider();
    });

    public static T Get<T>() where T : notnull => Provider.Value.GetRequiredService<T>();
}
