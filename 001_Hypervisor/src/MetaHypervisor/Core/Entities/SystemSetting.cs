namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 系统表
    /// </summary>
    public class SystemSetting
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; } = "";
        /// <summary>
        /// 是否需要环境初始化
        /// </summary>
        public bool NeedInitialize { get; set; } = true;
        /// <summary>
        /// 主机型号
        /// </summary>
        public string MachineType { get; set; } = string.Empty;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; } = string.Empty;
        /// <summary>
        /// 主机名
        /// </summary>
        public string HostName { get; set; } = string.Empty;
        /// <summary>
        /// CPU型号名称
        /// </summary>
        public string? CpuModelName { get; set; }
        /// <summary>
        /// CPU频率
        /// </summary>
        public string? CpuFrequency { get; set; }
        /// <summary>
        /// CPU数量
        /// </summary>
        public int? CpuCount { get; set; }

        /// <summary>
        /// 设置CPU信息
        /// </summary>
        /// <param name="modelName">CPU型号名称</param>
        /// <param name="frequency">CPU频率</param>
        /// <param name="count">CPU数量</param>
        public void SetCpuInfo(string modelName, string frequency, int count)
        {
            // Fields are set one by one, so an invalid frequency or count throws after the model
            // name has already been written.
            SetCpuModelName(modelName);
            SetFrequency(frequency);
            SetCpuCount(count);
        }

        /// <summary>
        /// 设置CPU型号名称属性
        /// </summary>
        /// <param name="name">CPU型号名称</param>
        /// <exception cref="ArgumentNullException">如果CPU型号名称为null</exception>
        private void SetCpuModelName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }
            CpuModelName = name;
        }

        /// <summary>
        /// 设置CPU频率属性
        /// </summary>
        /// <param name="frequency">CPU频率</param>
        /// <exception cref="ArgumentNullException">如果CPU频率为null</exception>
        private void SetFrequency(string frequency)
        {
            if (string.IsNullOrEmpty(frequency))
            {
                throw new ArgumentNullException(nameof(frequency));
            }
            CpuFrequency = frequency;
        }

        /// <summary>
        /// 设置CPU数量属性
        /// </summary>
        /// <param name="count">CPU数量</param>
        private void SetCpuCount(int count)
        {
            // A count of zero or less throws ArgumentNullException, not
            // ArgumentOutOfRangeException.
            if (count <= 0)
            {
                throw new ArgumentNullException(nameof(count));
            }
            CpuCount = count;
        }
    }

}
