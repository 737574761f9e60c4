/*
 * Holds one well's baseline options. It says whether the well follows the detector's setting or
 * uses its own automatic flag and cycle range. Equality compares every field. The options are all
 * value types, so a memberwise clone is a full copy. Serialization narrows the integers to short,
 * so values outside -32768 to 32767 wrap.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class WellBaselineSetting : ICesModel<WellBaselineSetting>
    {
        private const int schema = 1;

        public int WellIndex { get; set; }
        public bool UseDetectorSetting { get; set; }
        public bool AutomaticBaseline { get; set; }
        public int BaselineStart { get; set; }
        public int BaselineEnd { get; set; }

        /// <summary>
        /// New settings follow the detector setting and carry a manual range of 3 to 15 for use
        /// when that flag is turned off.
        /// </summary>
        public WellBaselineSetting()
        {
            UseDetectorSetting = true;
            AutomaticBaseline = false;
            BaselineStart = 3;
            BaselineEnd = 15;
        }

        #region ICesModel<WellBaselineSetting> 成员

        public bool AreEqual(WellBaselineSetting other)
        {
            if (WellIndex != other.WellIndex || WellIndex != other.WellIndex)
                return false;

            if (UseDetectorSetting != other.UseDetectorSetting)
                return false;

            if (AutomaticBaseline != other.AutomaticBaseline)
                return false;

            if (BaselineStart != other.BaselineStart || BaselineEnd != other.BaselineEnd)
                return false;

            return true;
        }

        public WellBaselineSetting DeepClone()
        {
            return (WellBaselineSetting)MemberwiseClone();
        }

        #endregion

        #region ISerializable 成员

        protected WellBaselineSetting(SerializationInfo info, StreamingContext context)
        {
            WellIndex = info.GetInt16("wellIndex");
            UseDetectorSetting = info.GetBoolean("useDetectorSetting");
            AutomaticBaseline = info.GetBoolean("automaticBaseline");
            BaselineStart = info.GetInt16("baselineStart");
            BaselineEnd = info.GetInt16("baselineEnd");
        }

        /// <summary>
        /// The short casts here must match the GetInt16 reads in the serialization constructor.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("wellIndex", (short)WellIndex);
            info.AddValue("useDetectorSetting", UseDetectorSetting);
            info.AddValue("automaticBaseline", AutomaticBaseline);
            info.AddValue("baselineStart", (short)BaselineStart);
            info.AddValue("baselineEnd", (short)BaselineEnd);
        }

        #endregion

        /// <summary>
        /// Builds a single comma-separated line of field=value pairs. For example, default settings
        /// for well 0 give
        /// "WellIndex=0,UseDetectorSetting=True,AutomaticBaseline=False,BaselineStart=3,BaselineEnd=15".
        /// </summary>
        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();

            buf.AppendFormat("WellIndex={0},", WellIndex);
            buf.AppendFormat("UseDetectorSetting={0},", UseDetectorSetting);
            buf.AppendFormat("AutomaticBaseline={0},", AutomaticBaseline);
            buf.AppendFormat("BaselineStart={0},", BaselineStart);
            buf.AppendFormat("BaselineEnd={0}", BaselineEnd);

            return buf.ToString();
        }
    }
}
