/*
 * Entity Framework Core mapping for MemoryInfo that keeps its NotRealDomainSize property out of
 * the database model.
 */
using MetaHypervisor.Core.Entities;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Hypervisor.Infrastructure.EntityTypeConfigurations
{
    internal class MemoryInfoEntityTypeConfiguration : IEntityTypeConfiguration<MemoryInfo>
    {

        public void Configure(EntityTypeBuilder<MemoryInfo> builder)
        {
            // An ignored property gets no column, so its value is neither saved nor loaded.
            builder.Ignore(s => s.NotRealDomainSize);

        }
    }
}
