/*
 * Holds one thermal step of a run stage: target temperature, hold time, ramp rate, scan flag, and
 * optional gradient, extension, increment and compensation settings. Optional numbers are nullable
 * in memory and written as their type's MinValue, and the deserialization constructor turns that
 * back into null. Ladder temperatures live in a five-slot array where 255 marks an empty slot, and
 * GetLadderTemp and SetLadderTemp translate that marker to and from null. Rate limits depend on
 * the owning stage, so Stage must be assigned before they are read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    [Serializable]  
    public class RunStep:ICesModel<RunStep>,ISerializable
    {
        /// <summary>
        /// Marks an unset ladder slot. GetLadderTemp returns null for it, and SetLadderTemp stores
        /// it for null.
        /// </summary>
        private static readonly byte NULL_LADDER_TEMP = 255;

        /// <summary>
        /// Version written by GetObjectData. The reader adds LadderTemp above 1, LadderTemps above
        /// 2 and IsContinueScan above 3.
        /// </summary>
        private const Int32 schema = 4;
        /// <summary>
        /// 目标温度
        /// </summary>
        public double TargetTemp { get; set; }
        /// <summary>
        /// 保持时间
        /// </summary>
        public int HoldingSeconds { get; set; }
        /// <summary>
        /// 升温速率
        /// </summary>
        public double RampRate { get; set; }
        /// <summary>
        /// 是否采集数据
        /// </summary>
        public bool IsScan { get; set; }

        /// <summary>
        /// 已选中
        /// </summary>
        public bool IsSelected { get; set; }

        public double? ExtionTargetTemp { get; set; }
        /// <summary>
        /// 从第几个循环开始延伸
        /// </summary>
        public int? ExtionBeginCycle { get; set; }
        /// <summary>
        /// 第一步温度
        /// </summary>
        public double? GradTemp { get; set; }
        /// <summary>
        /// 第最后一步温度
        /// </summary>
        public double? LadderSet { get; set; }
        /// <summary>
        /// 步进步数
        /// </summary>
        public double? StepTemp { get; set; }

        /// <summary>
        /// Ladder Temps
        /// </summary>
        public double[] LadderTemps { get; set; }

        /// <summary>
        /// 温度叠加,℃
        /// </summary>
        public double? TempChange { get; set; }
        /// <summary>
        /// 时间叠加，秒
        /// </summary>
        public double? TimeChange { get; set; }

        /// <summary>
        /// 温差补偿，升温(℃)
        /// </summary>
        public double? TempCtlF { get; set; }
        /// <summary>
        /// 温差补偿，降温(℃)
        /// </summary>
        public double? TempCtlR { get; set; }

        public byte tempNp { get; set; }
        public byte timeNp { get; set; }
        /// <summary>
        /// 变性/解链
        /// </summary>
        public bool IsDissociation { get; set; }

        /// <summary>
        /// Set by the RunStage constructor overload or from within the assembly. Steps made by
        /// DeepClone or deserialization have no stage until one is assigned, and the three
        /// properties below throw without it.
        /// </summary>
        public RunStage Stage { get; internal set; }

        /// <summary>
        /// True for a scanning step in a melting stage, the same condition MaxRate and MinRate use.
        /// </summary>
        public bool IsMeltScanStep
        {
            get
            {
                if (this.Stage.StageType == RunStageType.Melting & this.IsScan)
                    return true;
                else return false;
            }
        }

        /// <summary>
        /// Upper ramp-rate limit: 0.2 for a scanning step in a melting stage, and 5.0 otherwise.
        /// </summary>
        public double MaxRate
        {
            get
            {
                if (this.Stage.StageType == RunStageType.Melting & this.IsScan)
                    return 0.2;
                else return 5.0;
            }
        }

        /// <summary>
        /// Lower limit, paired with MaxRate: 0.02 for a melt scan step, and 0.1 otherwise.
        /// </summary>
        public double MinRate
        {
            get
            {
                if (this.Stage.StageType == RunStageType.Melting & this.IsScan)
                    return 0.02;
                else return 0.1;
            }
        }

        public bool IsContinueScan
        {
            get;
            set;
        }

        public RunStep()
        {
            // Five empty ladder slots by default. The deserialization constructor chains here, so
            // older data without LadderTemps keeps this array.
            LadderTemps = new double[] { NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP };

        }

        public RunStep(RunStage runStage)
            : this()
        {
            this.Stage = runStage;
        }

        /// <summary>
        /// Compares every setting except IsSelected, IsContinueScan and Stage, and other must not
        /// be null.
        /// </summary>
        public Boolean AreEqual(RunStep other)
        {
            return (this.TargetTemp == other.TargetTemp) &&
                    (this.HoldingSeconds == other.HoldingSeconds) &&
                    (this.RampRate == other.RampRate) &&
                    (this.IsScan == other.IsScan) &&
                    (this.GradTemp == other.GradTemp) &&
                    (this.LadderSet == other.LadderSet) &&
                    (this.StepTemp == other.StepTemp) &&
                    (this.ExtionBeginCycle == other.ExtionBeginCycle) &&
                   (this.ExtionTargetTemp == other.ExtionTargetTemp) && (this.IsDissociation == other.IsDissociation)
                   && this.TempChange == other.TempChange && this.TimeChange == other.TimeChange && this.TempCtlF == other.TempCtlF &&
                   this.TempCtlR == other.TempCtlR && this.tempNp == other.tempNp && this.timeNp == other.timeNp
                   && ArrayHelper.AreEqual(LadderTemps, other.LadderTemps);
        }

        /// <summary>
        /// Stage and IsSelected are not copied, so the clone belongs to no stage until one is
        /// assigned.
        /// </summary>
        public RunStep DeepClone()
        {
            return new RunStep()
            {
                TargetTemp = this.TargetTemp,
                HoldingSeconds = this.HoldingSeconds,
                RampRate = this.RampRate,
                IsScan = this.IsScan,
                GradTemp = this.GradTemp,
                LadderSet = this.LadderSet,
                StepTemp = this.StepTemp,
                ExtionBeginCycle = this.ExtionBeginCycle,
                ExtionTargetTemp = this.ExtionTargetTemp,
                IsDissociation = this.IsDissociation,
                LadderTemps = ArrayHelper.DeepClone(this.LadderTemps),
                TempChange = this.TempChange,
                TimeChange = this.TimeChange,
                TempCtlF = this.TempCtlF,
                TempCtlR = this.TempCtlR,
                tempNp = this.tempNp,
                timeNp = this.timeNp,
                IsContinueScan = this.IsContinueScan
            };
        }


        protected RunStep(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Nullable values were stored as MinValue, and each one is turned back into null right
            // after reading.
            var schema = info.GetInt32("schema");
            this.TargetTemp = info.GetDouble("TargetTemp");
            this.HoldingSeconds = info.GetInt32("HoldingSeconds");
            this.RampRate = info.GetDouble("RampRate");
            this.IsScan = info.GetBoolean("IsScan");
            this.GradTemp = info.GetDouble("GradTemp");
            if (GradTemp == double.MinValue)
                this.GradTemp = null;
            this.StepTemp = info.GetDouble("StepTemp");
            if (this.StepTemp == double.MinValue)
                StepTemp = null;

            // Keys read in this block may be absent in older data. The first missing key ends the
            // block, and the remaining fields keep their defaults. For example, tempNp and timeNp
            // stay 0 if TempCtlR is missing.
            try
            {
                this.TempChange = info.GetDouble("TempChange");
                if (this.TempChange == double.MinValue)
                    this.TempChange = null;
                this.TimeChange = info.GetDouble("TimeChange");
                if (this.TimeChange == double.MinValue)
                    this.TimeChange = null;
                if (this.StepTemp == double.MinValue)
                    StepTemp = null;
                this.TempCtlF = info.GetDouble("TempCtlF");
                if (this.TempCtlF == double.MinValue)
                    this.TempCtlF = null;
                this.TempCtlR = info.GetDouble("TempCtlR");

                this.tempNp = info.GetByte("tempNp");
                this.timeNp = info.GetByte("timeNp");

            }
            catch (Exception ext)
            {
            }


            if (this.TempCtlR == double.MinValue)
                this.TempCtlR = null;
            this.ExtionBeginCycle = info.GetInt32("ExtionBeginCycle");
            if (this.ExtionBeginCycle == int.MinValue)
                this.ExtionBeginCycle = null;
            this.ExtionTargetTemp = info.GetDouble("ExtionTargetTemp");
            if (this.ExtionTargetTemp == double.MinValue)
                this.ExtionTargetTemp = null;
            this.IsDissociation = info.GetBoolean("IsDissociation");
            // LadderSet is stored under the key LadderTemp and exists only from version 2.
            if (schema > 1)
            {
                this.LadderSet = info.GetDouble("LadderTemp");
                if (this.LadderSet == double.MinValue)
                    this.LadderSet = null;
            }
            if (schema > 2)
            {
                this.LadderTemps = info.GetValue<double[]>("LadderTemps");
            }
            // Data older than version 4 has no continuous-scan flag, so the flag is cleared.
            if (schema > 3)
            {
                this.IsContinueScan = info.GetBoolean("IsContinueScan");
            }
            else
            {
                this.IsContinueScan = false;
            }
        }


        /// <summary>
        /// Writes all keys at version 4 and replaces each null optional value with its type's
        /// MinValue, which is Int32.MinValue for ExtionBeginCycle.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("TargetTemp", this.TargetTemp);
            info.AddValue("HoldingSeconds", this.HoldingSeconds);
            info.AddValue("RampRate", this.RampRate);
            info.AddValue("IsScan", this.IsScan);
            info.AddValue("GradTemp", this.GradTemp.GetValueOrDefault(double.MinValue));
            info.AddValue("StepTemp", this.StepTemp.GetValueOrDefault(double.MinValue));
            info.AddValue("TempChange", this.TempChange.GetValueOrDefault(double.MinValue));
            info.AddValue("TimeChange", this.TimeChange.GetValueOrDefault(double.MinValue));
            info.AddValue("TempCtlR", this.TempCtlR.GetValueOrDefault(double.MinValue));
            info.AddValue("TempCtlF", this.TempCtlF.GetValueOrDefault(double.MinValue));

            info.AddValue("ExtionBeginCycle", this.ExtionBeginCycle.GetValueOrDefault(Int32.MinValue));
            info.AddValue("ExtionTargetTemp", this.ExtionTargetTemp.GetValueOrDefault(double.MinValue));

            info.AddValue("IsDissociation", this.IsDissociation);
            info.AddValue("tempNp", this.tempNp);
            info.AddValue("timeNp", this.timeNp);

            info.AddValue("LadderTemp", this.LadderSet.GetValueOrDefault(double.MinValue));
            info.AddValue("LadderTemps", this.LadderTemps);

            info.AddValue("IsContinueScan", this.IsContinueScan);
        }


        /// <summary>
        /// Recreates the five empty slots if the array was set to null. An index outside the array
        /// throws, and a slot holding 255 reads as null.
        /// </summary>
        public double? GetLadderTemp(int index)
        {
            if (LadderTemps == null)
            {
                LadderTemps = new double[] { NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP };
            }
            if (LadderTemps[index] == NULL_LADDER_TEMP)
                return null;
            else return LadderTemps[index];
        }

        /// <summary>
        /// Returns true only when the slot changes. Both sides map null to 255 before comparing, so
        /// clearing an empty slot returns false. A new value is stored rounded to one decimal
        /// through formatting, so 62.46 becomes 62.5. Null is stored as 255.
        /// </summary>
        public bool SetLadderTemp(int index, double? value)
        {
            var _itemValue = GetLadderTemp(index) ?? NULL_LADDER_TEMP;
            var _value = value ?? NULL_LADDER_TEMP;
            if (_itemValue == _value)
                return false;
            this.LadderTemps[index] = Convert.ToDouble(_value.ToString("0.#"));
            return true;
        }

    }
}
