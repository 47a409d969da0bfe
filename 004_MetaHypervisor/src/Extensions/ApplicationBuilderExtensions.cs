/*
 * Two startup hooks: one runs database migration and then the push-config data init in a temporary
 * service scope, and the other adds the middleware that serves the front-end page for unmatched
 * routes.
 */
using Hypervisor.UserCases.Hypervisor;
using MetaHypervisor.Core;
using MetaHypervisor.Middlewares;
using Microsoft.Extensions.Logging;

namespace MetaHypervisor.Extensions;

public static class ApplicationBuilderExtensions
{
    public static async Task UseSystemInitialize(this IApplicationBuilder app)
    {
        // A scope is created because scoped services can't be taken from the root provider, and
        // disposing it releases them after initialization.
        using var scope = app.ApplicationServices.CreateScope();
        var application = scope.ServiceProvider.GetRequiredService<IHypervisorApplication>();
        var dbContext =  scope.ServiceProvider.GetRequiredService<IHypervisorDbContext>();
        var log = scope.ServiceProvider.GetRequiredService<ILogger<IHypervisorApplication>>();
        try
        {
            // Migration runs first, and an exception from either step skips the remaining one.
            await application.MigrateAsync();
            await application.MesPushConfigDataInitAsync();
        }
        catch (Exception ex)
        {
            log.LogError("Hypervisor Start Error： messager  " + ex.Message);
            // The exception is rethrown after logging, so startup stops instead of continuing on
            // an uninitialized store.
            throw;
        }
    }
    /// <summary>
    /// route中间件
    /// </summary>
    public static void UseNotFoundMiddleware(this IApplicationBuilder app)
    {
        app.UseMiddleware<NotFoundMiddleware>();
    }
}
