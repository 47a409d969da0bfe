/*
 * Round-trips a network card configuration and a pushed monitoring message through a temporary
 * SQLite file. One context migrates the schema and saves both rows. A second, fresh context reads
 * them back with explicit includes, so the assertions check what was stored, not what the first
 * context still tracks. Each test instance gets its own file, which is deleted on dispose.
 */
using Hypervisor.Core.Entities;
using Hypervisor.Core.Enums;
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Infrastructure;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Hypervisor.Tests;

public class DatabaseTests : IDisposable
{
    /// <summary>
    /// A new GUID for each instance keeps test instances from sharing one database file, and the
    /// "N" format leaves only hex digits in the file name.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), $"hypervisor-{Guid.NewGuid():N}.db");

    private HypervisorDbContext NewContext() =>
        new(new DbContextOptionsBuilder<HypervisorDbContext>().UseSqlite($"Data Source={_file}").Options,
            NullLogger<HypervisorDbContext>.Instance);

    public void Dispose()
    {
        // Pooled SQLite connections keep the file open, so the pools are cleared first to let the
        // delete go through.
        SqliteConnection.ClearAllPools();
        File.Delete(_file);
    }

    [Fact]
    public async Task NetworkCardAndPushedMessageRoundTrip()
    {
        var readTime = new DateTime(2024, 5, 6, 7, 8, 9);
        using (var db = NewContext())
        {
            // The file starts empty, so migrations must run before the first insert.
            await db.MigrateAsync();
            db.NetworkCardConfig.Add(new NetworkCardConfig { Name = "eth0", MacAddress = "00:11:22:33:44:55" }
                .SetIPV4Address([("192.0.2.10", "255.255.255.0"), ("192.0.2.11", "255.255.255.0")])
                .SetRoute([("198.51.100.0", "255.255.255.0", "192.0.2.1", 5)])
                .SetDNS(["192.0.2.53"])
                .SetGateway("192.0.2.1")
                .SetEtherCAT(3));
            db.MesPushData.Add(new MesPushData(Guid.NewGuid(), 91.5, 80, (MonitorTarget)1, default,
                DateTime.Now, default, default) { ReadTime = readTime, IsRead = true });
            await db.SaveChangesAsync();
        }

        // A new context has an empty change tracker, so its navigation properties are filled only
        // by the Include calls below.
        using (var db = NewContext())
        {
            var card = await db.NetworkCardConfig.Include(c => c.Ethercat)
                .Include(c => c.Ipv4Config!).ThenInclude(c => c.Addresses)
                .Include(c => c.Ipv4Config!).ThenInclude(c => c.Routers)
                .SingleAsync();
            Assert.Equal("192.0.2.1", card.Ipv4Config!.Gateway);
            // Order() makes the check independent of the order in which the address rows come
            // back.
            Assert.Equal(["192.0.2.10", "192.0.2.11"], card.Ipv4Config.Addresses.Select(a => a.Address).Order());
            Assert.All(card.Ipv4Config.Addresses, a => Assert.Equal("eth0", a.Name));
            Assert.Equal(5, Assert.Single(card.Ipv4Config.Routers).Point);
            Assert.Equal(["192.0.2.53"], card.Ipv4Config.Dns);
            // SetEtherCAT(3) is read back as the string "3" in Bind.
            Assert.Equal("3", card.Ethercat!.Bind);

            var pushed = await db.MesPushData.SingleAsync();
            Assert.Equal(readTime, pushed.ReadTime);
            // EnTitle is not set in the object initializer; the assertion expects MesPushData to
            // produce it from the values passed to its constructor.
            Assert.Equal("CPU usage alarm notification", pushed.EnTitle);
            Assert.Equal(91.5, pushed.LastMonitorCycleValue);
        }
    }
}
