/*
 * Startup helpers that run database migrations and seed default push settings, with the database
 * context and logger supplied through the constructor. Both async methods return the same
 * instance, so callers can await one and then call the next on the result. Three static flags on
 * the interface hold state shared across the whole process rather than per instance.
 */
using MetaHypervisor.Core;
using Hypervisor.Core.Entities;
using Hypervisor.Core.Enums;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Hypervisor.UserCases.Hypervisor
{
    public interface IHypervisorApplication
    {
        Task<IHypervisorApplication> MigrateAsync();
        Task<IHypervisorApplication> MesPushConfigDataInitAsync();

        /// <summary>
        /// Static interface properties have one shared value for the whole process, whatever
        /// instance or implementation is in use.
        /// </summary>
        public static bool IsHasADIAcpConnection { get; set; } = false;
        public static bool IsHasAOIAcpConnection { get; set; } = false;

        public static bool IsClosing { get; set; } = false;
    }

    public class HypervisorApplication : IHypervisorApplication
    {
        private readonly IHypervisorDbContext _dbContext;
        private readonly ILogger<HypervisorApplication> _logger;

        public HypervisorApplication(IHypervisorDbContext dbContext, ILogger<HypervisorApplication> logger)
        {
            _dbContext = dbContext;
            _logger = logger;
        }


        /// <summary>
        /// Seeds default push settings for warning and server messages; rows whose Id already
        /// exists are left untouched, so repeated startups add nothing.
        /// </summary>
        public async Task<IHypervisorApplication> MesPushConfigDataInitAsync()
        {
            var data = new List<MesPushConfig> {
                new MesPushConfig(2,MesType.Warning,true,false, MesPushCycle.All),
                new MesPushConfig(3,MesType.Server ,true,false, MesPushCycle.All)
            };

            // This is a query that has not run yet, and each Contains check below is sent to the
            // database as its own query.
            var idList = _dbContext.MesPushConfigs.Select(s => s.Id);

            // With the two seed rows, a table that already holds Id 2 gets only the row with Id 3
            // added.
            await _dbContext.MesPushConfigs.AddRangeAsync(data.Where(s => !idList.Contains(s.Id)));
            await _dbContext.SaveChangesAsync();
            return this;
        }

        /// <summary>
        /// Calls the database context's migration and logs a message before and after it.
        /// </summary>
        public async Task<IHypervisorApplication> MigrateAsync()
        {
            _logger.LogInformation("Migration Starting");
            await _dbContext.MigrateAsync();
            _logger.LogInformation("Migration Started");
            return this;
        }
    }
}
