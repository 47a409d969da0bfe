namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One entry of the function list from the settings, with its children; Desc is a localizer key.
/// </summary>
public class FunctionOptions
{
    public string Id { get; set; }

    public string Desc { get; set; }

    public bool IsAdapter { get; set; }

    public bool IsAuthenticated { get; set; } = true;

    public List<FunctionOptions> children { get; set; } = [];
}
