/*
 * Entity Framework Core mapping for Mes, which sets Id as the primary key and adds indexes on both
 * title columns.
 */
using Hypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
namespace Hypervisor.Infrastructure.EntityTypeConfigurations
{
    public class MesEntityTypeConfiguration : IEntityTypeConfiguration<Mes>
    {
        public void Configure(EntityTypeBuilder<Mes> builder)
        {
            builder.HasKey(s => s.Id);
            // There are two separate single-column indexes, so a query filtering on either title
            // alone can use one, and neither index enforces uniqueness.
            builder.HasIndex(s => s.EnTitle);
            builder.HasIndex(s => s.ChTitle);
        }
    }
}
