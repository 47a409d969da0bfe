/*
 * Carries one message type's push settings to the client; both timestamps are nullable, so a DTO
 * built without stored times sends null.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// How one message type is pushed.
/// </summary>
public class MesPushConfigDto
{
    public int Id { get; set; }

    public MesType MesType { get; set; }

    public bool IsInStation { get; set; }

    public bool IsEmail { get; set; }

    public MesPushCycle Cycle { get; set; }

    public DateTime? CreateTime { get; set; }

    public DateTime? UpdateTime { get; set; }
}
