/*
 * Adds a Debug logging helper that builds its message only when Debug is enabled.
 */
using Microsoft.Extensions.Logging;

namespace Hypervisor.Core.Common.Extensions;

public static class ILoggerExtensions
{
    public static void LazyLoggerDebug(this ILogger logger, string method, Func<string> func, params object[] args)
    {
        if (!logger.IsEnabled(LogLevel.Debug))
        {
            return;
        }
        // The built text becomes the log template, so args fill its placeholders: method "Load"
        // and text "n={N}" with args 5 log "Load:n=5".
        var message = method + ":" + func.Invoke();
        logger.LogDebug(message, args);
    }
}
