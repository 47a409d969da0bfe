/*
 * Hangfire dashboard authorization that delegates to LocalRequestsOnlyAuthorizationFilter, so only
 * requests from the local machine are let in.
 */
using System.Diagnostics.CodeAnalysis;
using Hangfire.Dashboard;

namespace MetaHypervisor.Extensions;

public class CustomAuthorizeFilter : IDashboardAuthorizationFilter
{
    public bool Authorize([NotNull] DashboardContext context)
    {
        return new LocalRequestsOnlyAuthorizationFilter().Authorize(context);
    }
}
