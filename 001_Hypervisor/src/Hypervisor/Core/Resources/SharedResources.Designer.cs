namespace Hypervisor.Core.Resources
{
    /// <summary>
    /// 资源类
    /// </summary>
    public class SharedResources
    {
    }
}
