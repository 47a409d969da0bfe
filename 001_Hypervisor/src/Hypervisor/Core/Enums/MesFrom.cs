/*
 * Origin of a message, System = 1 or Prosess = 2; 0 is undefined.
 */
namespace Hypervisor.Core.Enums;

public enum MesFrom
{
    System = 1,

    Prosess
}
