/*
 * Ties NetworkCardConfig, keyed by Name, one-to-one to an IpV4AddressConfig and an EthercatConfig.
 */
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace MetaHypervisor.Infrastructure.EntityTypeConfigurations;

public class NetworkCardConfigConfiguration:IEntityTypeConfiguration<NetworkCardConfig>
{
    public void Configure(EntityTypeBuilder<NetworkCardConfig> builder)
    {
        // The foreign key is IpV4AddressConfig.Name, which is also that entity's key, so the card
        // row must exist before its IPv4 config is inserted.
        builder.HasOne(e => e.Ipv4Config)
            .WithOne(e => e.NetworkCardConfig)
            .HasForeignKey<IpV4AddressConfig>(e => e.Name)
            .IsRequired();

        // Same shared-key pattern: EthercatConfig.Name must match an existing card's Name.
        builder.HasOne(e => e.Ethercat)
            .WithOne(e => e.IpConfig)
            .HasForeignKey<EthercatConfig>(e => e.Name)
            .IsRequired();


        builder.HasKey(e => e.Name);


    }
}
