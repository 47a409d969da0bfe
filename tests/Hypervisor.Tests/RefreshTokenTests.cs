using MetaHypervisor.Core.Entities;
using Xunit;

namespace Hypervisor.Tests;

public class RefreshTokenTests
{
    [Fact]
    public void NewTokenLastsAMonthAndIsSingleUse()
    {
        var token = new RefreshToken("admin", "Admin");
        Assert.False(token.isExpire());
        Assert.False(token.IsUsed);
        Assert.InRange(token.ExpiryDate, DateTime.Now.AddMonths(1).AddMinutes(-1), DateTime.Now.AddMonths(1));

        token.SetUsed();
        Assert.True(token.IsUsed);
        Assert.NotNull(token.UpdateTime);

        var old = new RefreshToken(Guid.NewGuid(), "admin", "Admin", "t", DateTime.Now.AddSeconds(-1));
        Assert.True(old.isExpire());
    }
}
