using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Logging.Abstractions;

namespace MetaHypervisor.Infrastructure;

/// <summary>
/// Design-time factory so dotnet-ef can build the context to create migrations.
/// </summary>
public class HypervisorDbContextFactory : IDesignTimeDbContextFactory<HypervisorDbContext>
{
    public HypervisorDbContext CreateDbContext(string[] args)
    {
        var options = new DbContextOptionsBuilder<HypervisorDbContext>().UseSqlite("Data Source=hypervisor.db").Options;
        return new HypervisorDbContext(options, NullLogger<HypervisorDbContext>.Instance);
    }
}
