using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

// The stand-in agents are process-wide singletons: tests that change their state run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hypervisor.Tests;

/// <summary>
/// The program as it joins itself, on a temporary SQLite file, over the in-process stand-in agents; shared by the
/// web and handler tests.
/// </summary>
public class WebHost : WebApplicationFactory<Program>
{
    private readonly string _database = Path.Combine(Path.GetTempPath(), $"hypervisor-{Guid.NewGuid():N}.db");

    private static readonly Lazy<WebHost> Shared = new(() => new WebHost());

    public static WebHost Instance => Shared.Value;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Hypervisor", $"Data Source={_database}");
    }

    /// <summary>Runs the action on a service resolved in a scope of the program's container.</summary>
    public async Task<TResult> With<TService, TResult>(Func<TService, Task<TResult>> action) where TService : notnull
    {
        using var scope = Services.CreateScope();
        return await action(scope.ServiceProvider.GetRequiredService<TService>());
    }
}
