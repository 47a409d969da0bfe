/*
 * Entity Framework Core mapping for MesPushConfig, keyed on Id with key values supplied by the
 * application rather than the database.
 */
using Hypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Hypervisor.Infrastructure.EntityTypeConfigurations
{
    public class MesPushConfigEntityTypeCinfiguration : IEntityTypeConfiguration<MesPushConfig>
    {
        public void Configure(EntityTypeBuilder<MesPushConfig> builder)
        {
            // Because Id is never generated, every new row must carry a distinct Id set by the
            // caller, or the insert conflicts on this key.
            builder.HasKey(s => s.Id);
            // 设置主键不自动生成
            builder.Property(s => s.Id).ValueGeneratedNever();
        }
    }
}
