/*
 * Maps IpV4AddressConfig, keyed by Name, as the parent of its Addresses and Routers, each linking
 * back through its own Name column.
 */
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace MetaHypervisor.Infrastructure.EntityTypeConfigurations;

public class IpV4AddressConfigConfiguration:IEntityTypeConfiguration<IpV4AddressConfig>
{
    public void Configure(EntityTypeBuilder<IpV4AddressConfig> builder)
    {
        // Required relationship: an address row needs a config whose Name matches its own Name.
        builder.HasMany(e => e.Addresses)
            .WithOne(e => e.IpConfig)
            .HasForeignKey(e => e.Name)
            .IsRequired();


        builder.HasMany(e => e.Routers)
            .WithOne(e => e.IpConfig)
            .HasForeignKey(e => e.Name)
            .IsRequired();

        builder.HasKey(e => e.Name);



    }
}
