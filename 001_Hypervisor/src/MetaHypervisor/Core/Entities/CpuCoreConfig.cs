namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// CPU配置表
    /// </summary>
    public class CpuCoreConfig
    {
        /// <summary>
        /// Parameterless constructor for Entity Framework Core materialization; application code
        /// must supply an id and a runtime flag.
        /// </summary>
        private CpuCoreConfig() { }
        /// <summary>
        /// Constructor for CpuCoreConfig.
        /// </summary>
        /// <param name="id">The CPU ID.</param>
        /// <param name="isRuntime">Indicates whether the CPU is in runtime mode.</param>
        public CpuCoreConfig(int id, bool isRuntime)
        {
            CpuId = id;
            IsRuntime = isRuntime;
        }
        /// <summary>
        /// CPU编号
        /// </summary>
        public int CpuId { get; init; }

        /// <summary>
        /// 是否实时
        /// </summary>
        public bool IsRuntime { get; private set; }

        /// <summary>
        /// 阈值
        /// </summary>
        public double Threshold { get; private set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; private set; }

        /// <summary>
        /// 上次更改时间
        /// </summary>
        public DateTime UpdateTime { get; private set; }
        /// <summary>
        /// 等待重启
        /// </summary>
        public bool IsWaitReboot { get; private set; }
        /// <summary>
        /// Sets the core to runtime mode.
        /// </summary>
        /// <returns>The updated CpuCoreConfig.</returns>
        public CpuCoreConfig SetRuntime()
        {
            SetRuntimeType(true);
            return this;
        }

        /// <summary>
        /// Sets the core to non-runtime mode.
        /// </summary>
        /// <returns>The updated CpuCoreConfig.</returns>
        public CpuCoreConfig SetUnRuntime()
        {
            SetRuntimeType(false);
            return this;
        }

        /// <summary>
        /// Switching to the current mode is a no-op, so neither the reboot flag nor UpdateTime
        /// changes. A real switch marks the core as waiting for reboot.
        /// </summary>
        private CpuCoreConfig SetRuntimeType(bool isRuntime)
        {
            if (isRuntime == IsRuntime)
                return this;
            SetWaitRebootState();
            IsRuntime = isRuntime;
            UpdateTime = DateTime.Now;
            return this;
        }
        public CpuCoreConfig SetThreshold(double threshold)
        {
            // Threshold is a percentage kept within 0 to 100 inclusive; anything outside throws
            // and leaves the stored value untouched.
            if (threshold < 0 || threshold > 100)
                throw new ArgumentOutOfRangeException(nameof(threshold));
            Threshold = threshold;
            UpdateTime = DateTime.Now;
            return this;
        }

        /// <summary>
        /// Clears the pending-reboot flag only; mode, threshold and UpdateTime stay as they are.
        /// </summary>
        public CpuCoreConfig SetNormalState()
        {
            IsWaitReboot = false;
            return this;
        }
        private void SetWaitRebootState()
        {
            IsWaitReboot = true;
        }
    }
}
