/*
 * Abstracts an Entity Framework Core context. It exposes one get-only DbSet per stored entity
 * type, plus saving, database existence checks, migration and the change tracker. Two sets name
 * Hypervisor.Core.Entities types by their full names.
 */
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.Threading;
using Hypervisor.Core.Entities;

namespace MetaHypervisor.Core
{
    public interface IHypervisorDbContext
    {
        public DbSet<CpuCoreConfig> CpuCoreConfigs { get;  }

        public DbSet<DiskInfo> DiskInfos { get;  }

        public DbSet<EthercatConfig> EthercatConfigs { get;  }

        public DbSet<IpAddress> IpAddress { get; }

        public DbSet<IpV4AddressConfig> IpV4AddressConfigs { get; }

        public DbSet<MemoryInfo> MemoryInfos { get; }

        public DbSet<NetworkCardConfig> NetworkCardConfig { get;  }

        public DbSet<PcieSettings> PcieSettings { get; }

        public DbSet<ProductInfo> ProductInfos { get; }

        public DbSet<RefreshToken> RefreshTokens { get;  }

        public DbSet<Router> Router { get; }

        public DbSet<SerialPortInfo> SerialPortInfos { get; }

        public DbSet<SystemSetting> SystemSetting { get; }

        public DbSet<MesPushConfig> MesPushConfigs { get; }


        public DbSet<Hypervisor.Core.Entities.Mes> Mes { get; }
        public DbSet<Hypervisor.Core.Entities.MesPushData> MesPushData { get; }

        /// <summary>
        /// Follows the EF Core DbContext signatures; the int result is the number of state entries
        /// written.
        /// </summary>
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);

        int SaveChanges();
        /// <summary>
        /// Checks whether the database exists, in sync and async forms.
        /// </summary>
        bool DatabaseExists();

        Task<bool> DatabaseExistsAsync();

        Task MigrateAsync();

        /// <summary>
        /// Exposes EF Core's ChangeTracker so callers can inspect or change the state of tracked
        /// entities.
        /// </summary>
        Microsoft.EntityFrameworkCore.ChangeTracking.ChangeTracker ChangeTracker { get; }
    }
}
