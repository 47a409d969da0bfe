/*
 * Dir is zero, the default value; File takes the next value, one.
 */
namespace Hypervisor.Core.Models
{
    public enum FileType
    {
        Dir = 0,
        File
    }
}
