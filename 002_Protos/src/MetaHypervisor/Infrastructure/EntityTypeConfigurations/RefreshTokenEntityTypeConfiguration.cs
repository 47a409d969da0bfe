/*
 * Maps RefreshToken with Id as key and a non-unique index on Token, so lookups by token string can
 * use the index.
 */
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace MetaHypervisor.Infrastructure.EntityTypeConfigurations
{
    public class RefreshTokenEntityTypeConfiguration:IEntityTypeConfiguration<RefreshToken>
    {
        public void Configure(EntityTypeBuilder<RefreshToken> builder)
        {
            builder.HasKey(s => s.Id);
            builder.HasIndex(s => s.Token);
            
        }
    }
}
