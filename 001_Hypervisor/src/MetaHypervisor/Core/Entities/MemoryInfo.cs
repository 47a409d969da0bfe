/*
 * Stores how total memory is split between a real-time domain and the rest, along with reboot and
 * initial-config flags. The constructor and Update set the limits. SetRealTimeSize moves the split
 * within those limits, and SetInitConfig puts it back to the default. Changes that take effect
 * only after a reboot raise IsWaitReboot, and SetNotReboot clears it. The non-real-time size is
 * never stored; it is always TotalSize minus RealTimeSize.
 */
using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 内存表
    /// </summary>
    public class MemoryInfo
    {
        /// <summary>
        /// Callable only from inside the class; it leaves every value at its default, so Type stays
        /// null.
        /// </summary>
        private MemoryInfo() { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id"></param>
        /// <param name="totalSize"></param>
        /// <param name="realDomainDefaultSize"></param>
        /// <param name="realDomainMinSize"></param>
        /// <param name="nonRealDomainMinSize"></param>
        /// <param name="type"></param>
        public MemoryInfo(Guid id, int totalSize, int realDomainDefaultSize, int realDomainMinSize, int nonRealDomainMinSize, string type)
        {
            Id = id;
            TotalSize = totalSize;
            RealDomainDefaultSize = realDomainDefaultSize;
            RealDomainMinSize = realDomainMinSize;
            NonRealDomainMinSize = nonRealDomainMinSize;
            // A new record starts with the real-time domain at its default size, is marked as
            // initial config and has no pending reboot.
            RealTimeSize = realDomainDefaultSize;
            Type = type;
            IsInitConfig = true;
            IsWaitReboot = false;
    }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="totalSize"></param>
        /// <param name="realDomainDefaultSize"></param>
        /// <param name="realDomainMinSize"></param>
        /// <param name="nonRealDomainMinSize"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public MemoryInfo Update(int totalSize, int realDomainDefaultSize, int realDomainMinSize, int nonRealDomainMinSize, string type)
        {
            TotalSize = totalSize;
            RealDomainDefaultSize = realDomainDefaultSize;
            RealDomainMinSize = realDomainMinSize;
            NonRealDomainMinSize = nonRealDomainMinSize;
            Type = type;
            // Keeps the current real-time size if it still fits the new limits and otherwise falls
            // back to the new default. Example: total 16, real min 2 and non-real min 4 give an
            // allowed range of 2 to 12, so a stored 14 is reset to the default and a stored 8 is
            // kept.
            if (RealTimeSize < RealDomainMinSize || RealTimeSize > (TotalSize - NonRealDomainMinSize))
            {
                RealTimeSize = realDomainDefaultSize;
            }
            // The reboot flag is cleared whether or not the size was reset above.
            IsWaitReboot = false;
            return this;
        }
        /// <summary>
        /// ID
        /// </summary>
        [Key]
        public Guid Id { get; init; }

        /// <summary>
        /// 总大小
        /// </summary>
        public double TotalSize { get; private set; }
        /// <summary>
        /// 实时域的默认大小
        /// </summary>
        public double RealDomainDefaultSize { get; private set; }

        /// <summary>
        /// 实时域的配置大小
        /// </summary>
        public double RealDomainMinSize { get; private set; }
        /// <summary>
        /// 非实时域的配置大小
        /// </summary>
        public double NonRealDomainMinSize { get; private set; }
        /// <summary>
        /// 实时域的实际大小
        /// </summary>
        public double RealTimeSize { get; private set; }

        /// <summary>
        /// 非实时域大小
        /// </summary>
        public double NotRealDomainSize => TotalSize - RealTimeSize;

        /// <summary>
        /// 是否等待重启
        /// </summary>
        public bool IsWaitReboot { get; private set; }

        /// <summary>
        /// 是否初始配置
        /// </summary>
        public bool IsInitConfig { get; private set; }

        /// <summary>
        /// 内存类型
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// 更新实时域大小
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public MemoryInfo SetRealTimeSize(double size)
        {
            // Uses the same range as Update, inclusive at both ends. With total 16 and minimums 2
            // and 4, a size of 12 is accepted and 12.5 throws.
            if (size < RealDomainMinSize || size > (TotalSize - NonRealDomainMinSize))
            {
                throw new ArgumentOutOfRangeException(nameof(size));
            }
            RealTimeSize = size;
            // Marks the split as a custom choice that needs a reboot. NotRealDomainSize reflects
            // the new size at once, even while the flag is raised.
            IsInitConfig = false;
            IsWaitReboot = true;
            return this;
        }

        /// <summary>
        /// SetNotReboot
        /// </summary>
        /// <returns></returns>
        public MemoryInfo SetNotReboot()
        {
            // Clears only the pending-reboot flag and leaves the sizes as they are.
            IsWaitReboot = false;
            return this;
        }

        /// <summary>
        /// SetInitConfig
        /// </summary>
        /// <returns></returns>
        public MemoryInfo SetInitConfig()
        {
            IsInitConfig = true;
            // Restores RealDomainDefaultSize and requests a reboot, since the split has changed
            // again.
            RealTimeSize = RealDomainDefaultSize;
            IsWaitReboot = true;
            return this;
        }

    }
}
