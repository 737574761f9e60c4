/*
 * Stores one set of gain parameters, six general values and eight PMTVoltageGain values, with
 * field-by-field equality, copying and versioned serialization. SetDefaultGain fills only the six
 * general values. Serialization writes schema 4 and all fourteen values. Reading takes the PMT
 * values only when the stored schema is above 3, so data written under a lower schema loads with
 * those eight left at 0.
 */
using System;
using LineGene.Localization;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class GainSetting : ICesModel<GainSetting>, ISerializable
    {
        /// <summary>
        /// All fourteen values start at zero until they are set directly, by SetDefaultGain or by
        /// deserialization.
        /// </summary>
        public GainSetting()
        {

        }

        /// <summary>
        /// There is one double and thirteen int backing fields, each behind a plain get/set
        /// property with no validation, so any value is accepted, negative ones included.
        /// </summary>
        private double _gainZoom;
        private int _crosstalkFlag;
        private int _addGainValuePer3Cycle;
        private int _crosstalkStartCycleGain;
        private int _baselineStartCycleGain;
        private int _maxGainNum;

        /// <summary>
        /// The eight PMT values are separate fields, not an array, so each one is compared, cloned
        /// and serialized individually.
        /// </summary>
        private int _PMTVoltageGain1;
        private int _PMTVoltageGain2;
        private int _PMTVoltageGain3;
        private int _PMTVoltageGain4;
        private int _PMTVoltageGain5;
        private int _PMTVoltageGain6;
        private int _PMTVoltageGain7;
        private int _PMTVoltageGain8;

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

        public int PMTVoltageGain1
        {
            get { return _PMTVoltageGain1; }
            set { _PMTVoltageGain1 = value; }
        }

        public int PMTVoltageGain2
        {
            get { return _PMTVoltageGain2; }
            set { _PMTVoltageGain2 = value; }
        }

        public int PMTVoltageGain3
        {
            get { return _PMTVoltageGain3; }
            set { _PMTVoltageGain3 = value; }
        }

        public int PMTVoltageGain4
        {
            get { return _PMTVoltageGain4; }
            set { _PMTVoltageGain4 = value; }
        }

        public int PMTVoltageGain5
        {
            get { return _PMTVoltageGain5; }
            set { _PMTVoltageGain5 = value; }
        }

        public int PMTVoltageGain6
        {
            get { return _PMTVoltageGain6; }
            set { _PMTVoltageGain6 = value; }
        }

        public int PMTVoltageGain7
        {
            get { return _PMTVoltageGain7; }
            set { _PMTVoltageGain7 = value; }
        }

        public int PMTVoltageGain8
        {
            get { return _PMTVoltageGain8; }
            set { _PMTVoltageGain8 = value; }
        }

        /// <summary>
        /// Resets only the six general values; PMTVoltageGain1 through PMTVoltageGain8 keep their
        /// current values, so a default object still needs those set separately.
        /// </summary>
        public void SetDefaultGain()
        {
            GainZoom = 1.21;
            CrosstalkFlag = 0;
            AddGainValuePer3Cycle = 2;
            CrosstalkStartCycleGain = 46;
            BaselineStartCycleGain = 30;
            MaxGainNum = 35;
        }

        #region ICesModel<GainSetting> ≥…‘±

        /// <summary>
        /// Returns false at the first differing value. GainZoom uses exact double comparison, so
        /// 1.21 and 1.2100000001 count as different.
        /// </summary>
        public bool AreEqual(GainSetting other)
        {
            if (GainZoom != other.GainZoom) return false;
            if (CrosstalkFlag != other.CrosstalkFlag) return false;
            if (AddGainValuePer3Cycle != other.AddGainValuePer3Cycle) return false;
            if (CrosstalkStartCycleGain != other.CrosstalkStartCycleGain) return false;
            if (BaselineStartCycleGain != other.BaselineStartCycleGain) return false;
            if (MaxGainNum != other.MaxGainNum) return false;
            if (PMTVoltageGain1 != other.PMTVoltageGain1 || PMTVoltageGain2 != other.PMTVoltageGain2
                || PMTVoltageGain3 != other.PMTVoltageGain3 || PMTVoltageGain4 != other.PMTVoltageGain4
                || PMTVoltageGain5 != other.PMTVoltageGain5 || PMTVoltageGain6 != other.PMTVoltageGain6
                || PMTVoltageGain7 != other.PMTVoltageGain7 || PMTVoltageGain8 != other.PMTVoltageGain8) return false;
            return true;
        }

        /// <summary>
        /// All members are value types, so copying each property gives a fully independent object.
        /// </summary>
        public GainSetting DeepClone()
        {
            return new GainSetting()
            {
                GainZoom = this.GainZoom,
                CrosstalkFlag = this.CrosstalkFlag,
                AddGainValuePer3Cycle = this.AddGainValuePer3Cycle,
                CrosstalkStartCycleGain = this.CrosstalkStartCycleGain,
                BaselineStartCycleGain = this.BaselineStartCycleGain,
                MaxGainNum = this.MaxGainNum,
                PMTVoltageGain1 = this.PMTVoltageGain1,
                PMTVoltageGain2 = this.PMTVoltageGain2,
                PMTVoltageGain3 = this.PMTVoltageGain3,
                PMTVoltageGain4 = this.PMTVoltageGain4,
                PMTVoltageGain5 = this.PMTVoltageGain5,
                PMTVoltageGain6 = this.PMTVoltageGain6,
                PMTVoltageGain7 = this.PMTVoltageGain7,
                PMTVoltageGain8 = this.PMTVoltageGain8,
            };
        }
        #endregion

        #region ISerializable ≥…‘±
        /// <summary>
        /// GetObjectData writes this schema number, and the constructor compares the stored value
        /// with 3 to decide whether the PMT values are present.
        /// </summary>
        private const int schema = 0x04;
        protected GainSetting(SerializationInfo info, StreamingContext context)
        {
            // This local holds the stored value and hides the constant. For example, a stored 4
            // reads all fourteen values, while a stored 3 reads the first six and leaves the PMT
            // values at 0.
            int schema = info.GetInt32("schema");
            this.GainZoom = info.GetDouble("GainZoom");
            this.CrosstalkFlag = info.GetInt32("CrosstalkFlag");
            this.AddGainValuePer3Cycle = info.GetInt32("AddGainValuePer3Cycle");
            this.CrosstalkStartCycleGain = info.GetInt32("CrosstalkStartCycleGain");
            this.BaselineStartCycleGain = info.GetInt32("BaselineStartCycleGain");
            this.MaxGainNum = info.GetInt32("MaxGainNum");
            // Data at schema 3 or lower is treated as having no PMT keys, so those keys are not
            // requested.
            if (schema > 3)
            {
                this.PMTVoltageGain1 = info.GetInt32("PMTVoltageGain1");
                this.PMTVoltageGain2 = info.GetInt32("PMTVoltageGain2");
                this.PMTVoltageGain3 = info.GetInt32("PMTVoltageGain3");
                this.PMTVoltageGain4 = info.GetInt32("PMTVoltageGain4");
                this.PMTVoltageGain5 = info.GetInt32("PMTVoltageGain5");
                this.PMTVoltageGain6 = info.GetInt32("PMTVoltageGain6");
                this.PMTVoltageGain7 = info.GetInt32("PMTVoltageGain7");
                this.PMTVoltageGain8 = info.GetInt32("PMTVoltageGain8");
            }
        }

        /// <summary>
        /// Always writes all fourteen values under schema 4, so everything written here is read
        /// back in full by the constructor.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("GainZoom", GainZoom);
            info.AddValue("CrosstalkFlag", CrosstalkFlag);
            info.AddValue("AddGainValuePer3Cycle", AddGainValuePer3Cycle);
            info.AddValue("CrosstalkStartCycleGain", CrosstalkStartCycleGain);
            info.AddValue("BaselineStartCycleGain", BaselineStartCycleGain);
            info.AddValue("MaxGainNum", MaxGainNum);
            info.AddValue("PMTVoltageGain1", PMTVoltageGain1);
            info.AddValue("PMTVoltageGain2", PMTVoltageGain2);
            info.AddValue("PMTVoltageGain3", PMTVoltageGain3);
            info.AddValue("PMTVoltageGain4", PMTVoltageGain4);
            info.AddValue("PMTVoltageGain5", PMTVoltageGain5);
            info.AddValue("PMTVoltageGain6", PMTVoltageGain6);
            info.AddValue("PMTVoltageGain7", PMTVoltageGain7);
            info.AddValue("PMTVoltageGain8", PMTVoltageGain8);
        }
        #endregion
    }
}
