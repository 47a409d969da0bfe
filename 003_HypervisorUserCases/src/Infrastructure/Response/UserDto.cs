namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// A user of the system.
/// </summary>
public class UserDto
{
    public int Id { get; set; }

    public string Name { get; set; }
}
