/*
 * Creates refresh tokens and looks them up by token through the database context.
 */
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Core;
using Microsoft.EntityFrameworkCore;

namespace Hypervisor.Core.Managers;

public class UserManager
{
    private readonly IHypervisorDbContext _dbContext;
    
    public UserManager(IHypervisorDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<RefreshToken> AddTokenAsync(string userName,string role)
    {
        var refreshToken = new RefreshToken(userName, role);
        // AddAsync only tracks the new token; it is stored when the caller saves the context,
        // which this method does not do.
        await _dbContext.RefreshTokens.AddAsync(refreshToken);
        return refreshToken;
    }
    
    public Task<RefreshToken?> GetRefreshTokenAsync(string token)
    {
        // Returns null when no token matches.
        return _dbContext.RefreshTokens.FirstOrDefaultAsync(s=>s.Token==token);
    }
}
