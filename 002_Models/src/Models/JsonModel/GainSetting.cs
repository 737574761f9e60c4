/*
 * Holds six gain-related parameters as plain properties over private fields, with exact value
 * equality, copying and serialization of every field under its own key. A new instance starts with
 * all zeros, and SetDefaultGain loads the standard values.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class GainSetting : ICesModel<GainSetting>
    {
        private double _gainZoom;
        private int _crosstalkFlag;
        private int _addGainValuePer3Cycle;
        private int _crosstalkStartCycleGain;
        private int _baselineStartCycleGain;
        private int _maxGainNum;

        private const int schema = 3;

        public double GainZoom
        {
            get { return _gainZoom; }
            set { _gainZoom = value; }
        }

        public int CrosstalkFlag
        {
            get { return _crosstalkFlag; }
            set { _crosstalkFlag = value; }
        }

        public int AddGainValuePer3Cycle
        {
            get { return _addGainValuePer3Cycle; }
            set { _addGainValuePer3Cycle = value; }
        }

        public int CrosstalkStartCycleGain
        {
            get { return _crosstalkStartCycleGain; }
            set { _crosstalkStartCycleGain = value; }
        }

        public int BaselineStartCycleGain
        {
            get { return _baselineStartCycleGain; }
            set { _baselineStartCycleGain = value; }
        }

        public int MaxGainNum
        {
            get { return _maxGainNum; }
            set { _maxGainNum = value; }
        }

        /// <summary>
        /// Overwrites all six values with fixed defaults. The parameterless constructor does not
        /// call this, so a new instance keeps zeros until it is called or the values are set.
        /// </summary>
        public void SetDefaultGain()
        {
            GainZoom = 1.21;
            CrosstalkFlag = 0;
            AddGainValuePer3Cycle = 2;
            CrosstalkStartCycleGain = 46;
            BaselineStartCycleGain = 30;
            MaxGainNum = 20;
        }

        public GainSetting()
        {
        }
      

        #region ICesModel<GainSetting> Members

        public bool AreEqual(GainSetting other)
        {
            // GainZoom is a double compared exactly, so any difference from rounding makes the
            // settings unequal.
            if (GainZoom != other.GainZoom
                || CrosstalkFlag != other.CrosstalkFlag
                || AddGainValuePer3Cycle != other.AddGainValuePer3Cycle
                || CrosstalkStartCycleGain != other.CrosstalkStartCycleGain
                || BaselineStartCycleGain != other.BaselineStartCycleGain
                || MaxGainNum != other.MaxGainNum)
                return false;

            return true;
        }

        public GainSetting DeepClone()
        {
            // A field-by-field copy; because every field is a value type, the copy is independent
            // of the original.
            return new GainSetting()
            {
                GainZoom = GainZoom,
                CrosstalkFlag = CrosstalkFlag,
                AddGainValuePer3Cycle = AddGainValuePer3Cycle,
                CrosstalkStartCycleGain = CrosstalkStartCycleGain,
                BaselineStartCycleGain = BaselineStartCycleGain,
                MaxGainNum = MaxGainNum
            };
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// All six entries are required: each Get call throws if its key is missing from the stored
        /// data.
        /// </summary>
        protected GainSetting(SerializationInfo info, StreamingContext context)
        {
            GainZoom = info.GetDouble("gainZoom");
            CrosstalkFlag = info.GetInt32("crosstalkFlag");
            AddGainValuePer3Cycle = info.GetInt32("addGainValuePer3Cycle");
            CrosstalkStartCycleGain = info.GetInt32("crosstalkStartCycleGain");
            BaselineStartCycleGain = info.GetInt32("baselineStartCycleGain");
            MaxGainNum = info.GetInt32("maxGainNum");
        }

        /// <summary>
        /// These keys must stay in step with the names read in the serialization constructor.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("gainZoom", GainZoom);
            info.AddValue("crosstalkFlag", CrosstalkFlag);
            info.AddValue("addGainValuePer3Cycle", AddGainValuePer3Cycle);
            info.AddValue("crosstalkStartCycleGain", CrosstalkStartCycleGain);
            info.AddValue("baselineStartCycleGain", BaselineStartCycleGain);
            info.AddValue("maxGainNum", MaxGainNum);

        }

        #endregion
    }
}
