/*
 * Lets the rest of the pipeline run first, then turns any 404 into a 200 response carrying
 * wwwroot/index.html, so every unmatched path gets the front-end entry page.
 */
namespace MetaHypervisor.Middlewares;

public class NotFoundMiddleware
{
    private readonly RequestDelegate _next;

    public NotFoundMiddleware(RequestDelegate next)
    {
        _next = next;
    }
    
    public async Task InvokeAsync(HttpContext httpContext)
    {
        await _next(httpContext);

        if (httpContext.Response.StatusCode == 404)
        {
            httpContext.Response.StatusCode = 200;
            httpContext.Response.ContentType = "text/html";
            // The path is built from the app base directory, not the current working directory.
            var staticWebPaths = Path.Combine(AppContext.BaseDirectory, "wwwroot");
            await httpContext.Response.SendFileAsync(Path.Combine(staticWebPaths, "index.html"));
        }
    }
}
