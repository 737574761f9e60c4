/*
 * Holds a serial number and a sensitivity, with field-by-field equality and copying. The
 * sensitivity is serialized as an integer count of hundredths, so it keeps at most two decimals
 * across a save and load.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 光电倍增管参数
    /// </summary>
    [Serializable]
    public class PMTInfo : ICesModel<PMTInfo>, ISerializable
    {
        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 灵敏度
        /// </summary>
        public double Sensitivity { get; set; }

        public PMTInfo()
        {
        }

        #region ICesModel成员

        const int schema = 1;

        /// <summary>
        /// other must not be null, because its members are read without a check.
        /// </summary>
        public bool AreEqual(PMTInfo other)
        {
            if (SerialNo != other.SerialNo || Sensitivity != other.Sensitivity)
                return false;
            return true;
        }

        public PMTInfo DeepClone()
        {
            var copy = new PMTInfo();
            copy.SerialNo = SerialNo;
            copy.Sensitivity = Sensitivity;
            return copy;
        }

        protected PMTInfo(SerializationInfo info, StreamingContext context)
        {
            var ver = info.GetInt32("schema");

            SerialNo = info.GetString("SerialNo");
            // The stored integer is in hundredths; for example, 150 reads back as 1.5.
            Sensitivity = info.GetInt32("Sensitivity") / 100d;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("SerialNo", SerialNo);
            // The value is rounded to hundredths before storing: 1.234 is written as 123 and reads
            // back as 1.23, so a reloaded copy may not pass AreEqual with the original.
            info.AddValue("Sensitivity", (int) Math.Round(Sensitivity * 100));
        }

        #endregion
    }
}
