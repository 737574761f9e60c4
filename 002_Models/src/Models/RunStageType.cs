namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 运行方式
    /// </summary>
    public enum RunStageType
    {
        /// <summary>
        /// 未知
        /// </summary>
        None,

        /// <summary>
        /// 实验包含PCR Cycle
        /// </summary>
        Cycle,

        /// <summary>
        /// 恒温
        /// </summary>
        Holding,

        /// <summary>
        /// 实验包含热熔步骤
        /// </summary>
        Melting,

        /// <summary>
        /// 不连续测量
        /// </summary>
        Infinite
    }

}
