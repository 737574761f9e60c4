using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    /// <summary>
    /// One step of a run stage. Serialized through named keys; nullable members are written as the
    /// type's MinValue and turned back into null on read.
    /// </summary>
    [Serializable]
    public class RunStep : ICesModel<RunStep>, ISerializable
    {
        private const int schema = 4;

        /// <summary>
        /// Gets or sets the target temperature.
        /// </summary>
        public double TargetTemp { get; set; }

        /// <summary>
        /// Gets or sets the holding seconds.
        /// The unit is seconds.
        /// </summary>
        public int HoldingSeconds { get; set; }

        /// <summary>
        /// 制样参数兼容问题新添加的字段，可以为空
        /// Gets or sets the ramp rate.
        /// 
        /// 如果采集步骤，这个就是扫描的步幅
        /// </summary>
        public double RampRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a scan step.
        /// </summary>
        public bool IsScan { get; set; }

        /// <summary>
        /// 记录是否处于选中状态（目前仅仅用于G49选中时A2、A3阶段2步）
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the temperature the cover should be kept in this step.
        /// 
        /// Null, if you do not want to change the cover temperture.
        /// </summary>
        /// <history>
        /// 2015-09-26, used in desity stage(check) and huge temperture difference holding stage,, added.
        /// </history>
        public double? ExtionTargetTemp { get; set; }

        /// <summary>
        /// Gets or sets the begin cycle number of this extion step.
        /// This member is avaliable when ExtionTargetTemp has value.
        /// </summary>
        public int? ExtionBeginCycle { get; set; }

        /// <summary>
        /// Gets or sets the grad temperature.
        /// It is avaliable if LadderSet has value.
        /// </summary>
        /// <remarks>
        /// Now, only the ladder needs this setting. We do not know if the ramp rate need this value in the future.
        /// </remarks>
        public double? GradTemp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this step is a ladder step.
        /// null: no ladder
        /// 1°C
        /// 0.1°C
        /// 0.01°C
        /// 0.005°C
        /// </summary>
        public double? LadderSet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this step is a melt step.
        /// null,no melt
        /// 0.1°C
        /// 0.01°C
        /// 0.005°C
        /// </summary>
        public double? StepTemp { get; set; }

        /// <summary>
        /// 记录倍温曲线每阶温度
        /// </summary>
        public double[] LadderTemps { get; set; }

        /// <summary>
        /// 解链温度变化
        /// </summary>
        public double? TempChange { get; set; }

        /// <summary>
        /// 解链温度循环数
        /// </summary>
        public double? TimeChange { get; set; }
        /// <summary>
        /// 记录单步盖温升
        /// </summary>
        public double? TempCtlF { get; set; }
        /// <summary>
        /// 记录单步模块降温
        /// </summary>
        public double? TempCtlR { get; set; }

        /// <summary>
        /// 解链温度小数位数
        /// </summary>
        public byte tempNp { get; set; }
        /// <summary>
        /// 解链次数小数位数
        /// </summary>
        public byte timeNp { get; set; }

        public bool IsDissociation { get; set; }

        public RunStage Stage { get; set; }

        /// <summary>
        /// Needs Stage to be set. Steps built with the parameterless constructor, cloned or
        /// deserialized have no Stage until a RunStepCollection assigns one, and reading this
        /// throws then.
        /// </summary>
        public bool IsMeltScanStep
        {
            get
            {
                if ((this.Stage.StageType == (int)RunStageType.Melting) && (IsScan))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Upper ramp-rate bound: 0.2 for a scan step in a melting stage, 5 otherwise. Needs Stage
        /// like IsMeltScanStep.
        /// </summary>
        public double MaxRate
        {
            get
            {
                if ((this.Stage.StageType == (int)RunStageType.Melting) && (IsScan))
                    return 0.2;
                else
                    return 5;
            }
        }

        /// <summary>
        /// Lower bound to pair with MaxRate: 0.02 for a melt scan step, 0.1 otherwise.
        /// </summary>
        public double MinRate
        {
            get
            {
                if ((this.Stage.StageType == (int)RunStageType.Melting) && (IsScan))
                    return 0.02;
                else
                    return 0.1;
            }
        }

        /// <summary>
        /// Marks an empty ladder slot. A real ladder temperature of 255 is therefore read back as
        /// null.
        /// </summary>
        private static readonly byte NULL_LADDER_TEMP = 255;

        public bool IsContinueScan { get; set; }//标记下一步是否是连续采集

        /// <summary>
        /// Initializes a new instance of the <see cref="RunStep"/> class.
        /// </summary>
        public RunStep()
        {
            // Five slots, all empty, so indexes 0 to 4 read as null until set.
            LadderTemps = new double[5] { NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP };
        }

        public RunStep(RunStage runStage) : this()
        {
            Stage = runStage;
        }

        #region ICesModel Memebers
        /// <summary>
        /// Compares values only. Stage, IsSelected and IsContinueScan are ignored. other must not
        /// be null. Nullable members are equal when both are null.
        /// </summary>
        public bool AreEqual(RunStep other)
        {
            return
                TargetTemp == other.TargetTemp
                && HoldingSeconds == other.HoldingSeconds
                && RampRate == other.RampRate
                && IsScan == other.IsScan
                && GradTemp == other.GradTemp
                && LadderSet == other.LadderSet
                && StepTemp == other.StepTemp
                && ExtionBeginCycle == other.ExtionBeginCycle
                && ExtionTargetTemp == other.ExtionTargetTemp
                && IsDissociation == other.IsDissociation
                && TempChange == other.TempChange
                && TimeChange == other.TimeChange
                && TempCtlF == other.TempCtlF
                && TempCtlR == other.TempCtlR
                && tempNp == other.tempNp
                && timeNp == other.timeNp
                && ArrayHelper.AreEqual(LadderTemps, other.LadderTemps);

        }

        /// <summary>
        /// The clone has no Stage and does not copy IsSelected. A new member must be added here, in
        /// AreEqual and in both serialization methods.
        /// </summary>
        public RunStep DeepClone()
        {
            return new RunStep
            {
                TargetTemp = TargetTemp,
                HoldingSeconds = HoldingSeconds,
                RampRate = RampRate,
                IsScan = IsScan,
                GradTemp = GradTemp,
                LadderSet = LadderSet,
                StepTemp = StepTemp,
                ExtionBeginCycle = ExtionBeginCycle,
                ExtionTargetTemp = ExtionTargetTemp,
                IsDissociation = IsDissociation,
                LadderTemps = ArrayHelper.DeepClone(LadderTemps),
                TempChange = TempChange,
                TimeChange = TimeChange,
                TempCtlF = TempCtlF,
                TempCtlR = TempCtlR,
                tempNp = tempNp,
                timeNp = timeNp,
                IsContinueScan = IsContinueScan
            };
        }

        #endregion

        #region Serialize relative

        /// <summary>
        /// The first four keys are required, and a missing one throws. The rest are optional: a
        /// missing key keeps the default (null, false, 0 or the empty ladder array) so older data
        /// still loads.
        /// </summary>
        protected RunStep(SerializationInfo info, StreamingContext context)
            : this()
        {
            TargetTemp = info.GetDouble("targetTemp");
            HoldingSeconds = info.GetInt32("holdingSeconds");
            RampRate = info.GetDouble("rampRate");
            IsScan = info.GetBoolean("scan");

            try { GradTemp = info.GetDouble("gradTemp"); if (GradTemp == double.MinValue) GradTemp = null; }
            catch (Exception) { }
            try { StepTemp = info.GetDouble("stepTemp"); if (StepTemp == double.MinValue) StepTemp = null; }
            catch (Exception) { }
            try { TempChange = info.GetDouble("tempChange"); if (TempChange == double.MinValue) TempChange = null; }
            catch (Exception) { }
            try { TimeChange = info.GetDouble("timeChange"); if (TimeChange == double.MinValue) TimeChange = null; }
            catch (Exception) { }
            try { if (StepTemp == double.MinValue) StepTemp = null; }
            catch (Exception) { }
            try { TempCtlF = info.GetDouble("tempCtlF"); if (TempCtlF == double.MinValue) TempCtlF = null; }
            catch (Exception) { }
            try { TempCtlR = info.GetDouble("tempCtlR"); if (TempCtlR == double.MinValue) TempCtlR = null; }
            catch (Exception) { }
            try { ExtionBeginCycle = info.GetInt32("extionBeginCycle"); if (ExtionBeginCycle == int.MinValue) ExtionBeginCycle = null; }
            catch (Exception) { }
            try { ExtionTargetTemp = info.GetDouble("extionTargetTemp"); if (ExtionTargetTemp == double.MinValue) ExtionTargetTemp = null; }
            catch (Exception) { }

            try { IsDissociation = info.GetBoolean("dissociation"); }
            catch (Exception) { }

            // Falls back to the key "ladderTemp" when "ladderSet" is absent.
            try { LadderSet = info.GetDouble("ladderSet"); if (LadderSet == double.MinValue) LadderSet = null; }
            catch (Exception)
            {
                try { LadderSet = info.GetDouble("ladderTemp"); if (LadderSet == double.MinValue) LadderSet = null; }
                catch (Exception) { }
            }

            // If absent, the five-slot empty array from this() is kept.
            try { LadderTemps = info.GetValue<double[]>("ladderTemps"); }
            catch (Exception) { }

            try { tempNp = info.GetByte("tempNp"); }
            catch (Exception) { }
            try { timeNp = info.GetByte("timeNp"); }
            catch (Exception) { }

            IsContinueScan = false;//默认false

        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("targetTemp", TargetTemp);
            info.AddValue("holdingSeconds", HoldingSeconds);
            info.AddValue("rampRate", RampRate);
            info.AddValue("scan", IsScan);

            // Null is stored as double.MinValue. A real value equal to double.MinValue would come
            // back as null.
            info.AddValue("gradTemp", GradTemp.GetValueOrDefault(double.MinValue));
            info.AddValue("stepTemp", StepTemp.GetValueOrDefault(double.MinValue));
            info.AddValue("tempChange", TempChange.GetValueOrDefault(double.MinValue));
            info.AddValue("timeChange", TimeChange.GetValueOrDefault(double.MinValue));
            info.AddValue("tempCtlR", TempCtlR.GetValueOrDefault(double.MinValue));
            info.AddValue("tempCtlF", TempCtlF.GetValueOrDefault(double.MinValue));

            // Null is stored as int.MinValue, the sentinel the constructor checks for.
            info.AddValue("extionBeginCycle", ExtionBeginCycle.GetValueOrDefault(int.MinValue));
            info.AddValue("extionTargetTemp", ExtionTargetTemp.GetValueOrDefault(double.MinValue));

            info.AddValue("dissociation", IsDissociation);

            info.AddValue("tempNp", tempNp);
            info.AddValue("timeNp", timeNp);

            info.AddValue("ladderSet", LadderSet.GetValueOrDefault(double.MinValue));
            info.AddValue("ladderTemps", this.LadderTemps);
            info.AddValue("IsContinueScan", this.IsContinueScan);
        }

        #endregion

        /// <summary>
        /// Returns null for an empty slot. A null array is rebuilt with five empty slots first. An
        /// index outside the array throws IndexOutOfRangeException.
        /// </summary>
        public double? GetLadderTemp(int index)
        {
            if (LadderTemps == null)
            {
                LadderTemps = new double[5] { NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP };
            }

            if (LadderTemps[index] == NULL_LADDER_TEMP)
            {
                return null;
            }
            else
            {
                return LadderTemps[index];
            }
        }

        /// <summary>
        /// Returns true only when the slot is written. A null value empties the slot. Values are
        /// stored rounded to one decimal, e.g. 60.27 is stored as 60.3. The check compares the
        /// unrounded value, so setting 60.27 again still writes and returns true.
        /// </summary>
        public bool SetLadderTemp(int index, double? value)
        {
            double oldValue = GetLadderTemp(index) ?? NULL_LADDER_TEMP;
            double newValue = value ?? NULL_LADDER_TEMP;

            if (oldValue == newValue)
            {
                return false;
            }
            else
            {
                LadderTemps[index] = Convert.ToDouble(newValue.ToString("0.#"));
                return true;
            }
        }

    }
}
