/*
 * Exposes a single fluorescence value as Y. The value is read from one channel-and-well cell of a
 * shared jagged array unless a fixed value overrides it.
 */
namespace PellaRa.LineGene.Models
{
    public class FlrCurveData : IFlrCurveData
    {
        private readonly double[][] _values;
        private readonly int _channel;
        private readonly int _well;
        private readonly double? _inValue;

        /// <summary>
        /// 通用的荧光曲线数据。
        /// </summary>
        /// <param name="channel">通道。</param>
        /// <param name="well">孔。</param>
        /// <param name="values">荧光数据。此构造函数不复制传入的数组，直接修改此数组的元素将修改原始数据。</param>
        /// <param name="inValue">如果非空，则获取的值不从传入数组获取，而从此字段获取。</param>
        public FlrCurveData(int channel, int well, double[][] values, double? inValue)
        {
            _values = values;
            _channel = channel;
            _well = well;
            _inValue = inValue;
        }

        public double Y
        {
            // The array is indexed by channel first, then by well. When inValue is set, reads
            // return it, but writes still go to the array cell, so a written value is not read
            // back.
            get { return _inValue ?? _values[_channel][_well]; }
            set { _values[_channel][_well] = value; }
        }
    }
}
