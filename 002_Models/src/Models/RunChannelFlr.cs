namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Stage and Channel are bytes, so values above 255 cannot be held.
    /// </summary>
    public class RunChannelFlr
    {
        /// <summary>
        /// 数据所在采集阶段。
        /// </summary>
        public byte Stage { get; set; }
        /// <summary>
        /// 循环数。
        /// </summary>
        public int Cycle { get; set; }
        /// <summary>
        /// 数据所在探测通道。
        /// </summary>
        public byte Channel { get; set; }
        /// <summary>
        /// 温度。
        /// </summary>
        public double Temp { get; set; }

        public double[] Flrs { get; set; }

        public double ChannelTemp { get; set; }
    }
}
