/*
 * Builds the EF Core context behind IHypervisorDbContext. The model comes from seven explicit
 * entity configurations, and the remaining entity types use EF Core conventions. Each table is
 * exposed as a DbSet property. Helper methods test whether the database can be reached and apply
 * pending migrations, logging when migration starts and when it finishes.
 */
using Hypervisor.Core.Entities;
using Hypervisor.Infrastructure.EntityTypeConfigurations;
using MetaHypervisor.Core;
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Infrastructure.EntityTypeConfigurations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Extensions.Logging;



namespace MetaHypervisor.Infrastructure;

/// <summary>
/// 数据库上下文
/// </summary>
public class HypervisorDbContext : DbContext, IHypervisorDbContext
{
    private ILogger<HypervisorDbContext> _logger;

    /// <summary>
    /// 模型创建
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Only these seven types get explicit mapping rules. DiskInfo, PcieSettings and the other
        // sets below are shaped by EF Core conventions alone.
        modelBuilder.ApplyConfiguration(new CpuCoreConfigEntityTypeConfiguration());
        modelBuilder.ApplyConfiguration(new RefreshTokenEntityTypeConfiguration());
        modelBuilder.ApplyConfiguration(new IpV4AddressConfigConfiguration());
        modelBuilder.ApplyConfiguration(new NetworkCardConfigConfiguration());
        modelBuilder.ApplyConfiguration(new MemoryInfoEntityTypeConfiguration());
        modelBuilder.ApplyConfiguration(new MesPushConfigEntityTypeCinfiguration());
        modelBuilder.ApplyConfiguration(new MesEntityTypeConfiguration());

        base.OnModelCreating(modelBuilder);
    }

    /// <summary>
    /// The options come from dependency injection and carry the provider and connection settings.
    /// The stored logger is used only by MigrateAsync.
    /// </summary>
    public HypervisorDbContext(DbContextOptions<HypervisorDbContext> options,
        ILogger<HypervisorDbContext> logger)
        : base(options)
    {
        _logger = logger;
    }




    public DbSet<MemoryInfo> MemoryInfos => Set<MemoryInfo>();


    /// <summary>
    /// Every property calls Set&lt;T&gt;() on each read rather than holding a field, so the sets
    /// share this context's tracking.
    /// </summary>
    public DbSet<CpuCoreConfig> CpuCoreConfigs => Set<CpuCoreConfig>();
    public DbSet<DiskInfo> DiskInfos => Set<DiskInfo>();
    public DbSet<EthercatConfig> EthercatConfigs => Set<EthercatConfig>();
    public DbSet<IpAddress> IpAddress => Set<IpAddress>();
    public DbSet<IpV4AddressConfig> IpV4AddressConfigs => Set<IpV4AddressConfig>();
    public DbSet<NetworkCardConfig> NetworkCardConfig => Set<NetworkCardConfig>();
    public DbSet<PcieSettings> PcieSettings => Set<PcieSettings>();
    public DbSet<ProductInfo> ProductInfos => Set<ProductInfo>();
    public DbSet<RefreshToken> RefreshTokens => Set<RefreshToken>();
    public DbSet<Router> Router => Set<Router>();
    public DbSet<SerialPortInfo> SerialPortInfos => Set<SerialPortInfo>();
    public DbSet<SystemSetting> SystemSetting => Set<SystemSetting>(); 
    public DbSet<MesPushConfig> MesPushConfigs => Set<MesPushConfig>();
    public DbSet<Mes> Mes => Set<Mes>();


    /// <summary>
    /// Returns the base context's tracker unchanged; new only hides the inherited property.
    /// </summary>
    public new ChangeTracker ChangeTracker => base.ChangeTracker;
    public DbSet<MesPushData> MesPushData => Set<MesPushData>();


   
    /// <summary>
    /// database exists
    /// </summary>
    public async Task<bool> DatabaseExistsAsync()
    {
        // Reports only whether a connection can be opened. It does not confirm that migrations or
        // tables are present.
        return await Database.CanConnectAsync();
    }

    /// <summary>
    /// database exists
    /// </summary>
    public  bool DatabaseExists()
    {
        return  Database.CanConnect();
    }

    public async Task MigrateAsync()
    {
        _logger.LogInformation("数据库迁移开始.....");
        // Applies pending migrations in order and creates the database first if it is missing. If
        // this throws, the completion message is never logged.
        await Database.MigrateAsync();
        _logger.LogInformation("数据库迁移完成.....");
    }
 
}
