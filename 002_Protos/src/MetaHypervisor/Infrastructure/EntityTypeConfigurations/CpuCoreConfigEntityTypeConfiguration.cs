/*
 * Maps CpuCoreConfig for EF Core: CpuId is a key the application assigns, and the threshold, both
 * timestamps and the reboot flag get database defaults.
 */
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace MetaHypervisor.Infrastructure.EntityTypeConfigurations;

public class CpuCoreConfigEntityTypeConfiguration : IEntityTypeConfiguration<CpuCoreConfig>
{
    public void Configure(EntityTypeBuilder<CpuCoreConfig> builder)
    {
        builder.HasKey(x => x.CpuId);
        // Every insert must supply CpuId because the database never generates it, so two rows with
        // the same CpuId conflict.
        builder.Property(x=>x.CpuId).ValueGeneratedNever();
        builder.Property(s => s.Threshold).HasDefaultValue(60);
        // datetime() is SQLite's current UTC timestamp, filled in when an insert leaves UpdateTime
        // unset.
        builder.Property(s => s.UpdateTime).HasDefaultValueSql("datetime()").IsRequired();
        builder.Property(s => s.CreateTime).HasDefaultValueSql("datetime()").IsRequired();
        builder.Property(s => s.IsWaitReboot).HasDefaultValue(false).IsRequired();
    }
}
