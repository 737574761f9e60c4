/*
 * Models one stage of a run program: a stage type, cycle count, hold time, a temperature flag and
 * its steps. The step collection keeps a reference to its owning stage. Each constructor passes
 * this to the collection, and the clone and deserialization set Steps.Stage directly. ScanCount
 * and GetScanIndex count the steps flagged IsScan to place scans within the stage.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RunStage : ICesModel<RunStage>, ISerializable
    {
        private const int schema = 2;
        public RunStepCollection Steps { get; private set; }
        public int StageType { get; set; }
        public int CycleCount { get; set; }
        public int StepHoldingSeconds { get; set; }

        private bool _stepTempStat = true;
        public bool StepTempStat
        {
            get
            {
                return _stepTempStat;
            }
            set
            {
                _stepTempStat = value;
            }
        }
        public int ScanCount
        {
            get
            {
                var scanCount = 0;
                foreach (var step in Steps)
                {
                    if (step.IsScan)
                    {
                        scanCount++;
                    }
                }
                return scanCount;
            }
        }

        /// <summary>
        /// Counts scan steps from index 0 through stepIndex inclusive, giving a 1-based position
        /// when that step scans. For steps scan, plain, scan and stepIndex 2 the result is 2; a
        /// negative stepIndex returns 0.
        /// </summary>
        public int GetScanIndex(int stepIndex)
        {
            var scanIndex = 0;
            for (var i = 0; i <= stepIndex; i++)
            {
                if (Steps[i].IsScan)
                {
                    scanIndex++;
                }
            }
            return scanIndex;
        }

        public RunStage()
        {
            CycleCount = 1;
            Steps = new RunStepCollection(this);
        }

        public RunStage(int stageType)
        {
            Steps = new RunStepCollection(this);
            StageType = stageType;
            CycleCount = 1;
        }

        /// <summary>
        /// StepTempStat is not compared, so stages that differ only in that flag count as equal.
        /// </summary>
        public bool AreEqual(RunStage other)
        {
            return StageType == other.StageType && CycleCount == other.CycleCount &&
                    StepHoldingSeconds == other.StepHoldingSeconds && Steps.AreEqual(other.Steps);
        }

        public RunStage DeepClone()
        {
            var copy = new RunStage
            {
                StageType = StageType,
                CycleCount = CycleCount,
                StepHoldingSeconds = StepHoldingSeconds,
                StepTempStat = StepTempStat,
                Steps = Steps.DeepClone()
            };
            // Sets the cloned steps' owner to the copy, matching what the constructors and
            // deserialization do.
            copy.Steps.Stage = copy;
            return copy;
        }


        #region Serialization

        protected RunStage(SerializationInfo info, StreamingContext context)
        {
            // StageType is stored as a byte and CycleCount as a ushort, so the unchecked casts
            // when writing change values outside 0 to 255 and 0 to 65535.
            StageType = info.GetByte("stageType");
            Steps = info.GetValue<RunStepCollection>("steps");
            // The deserialized steps get their owner set before the rest of the stage is read.
            Steps.Stage = this;
            CycleCount = info.GetUInt16("cycleCount");
            StepHoldingSeconds = info.GetInt32("stepHoldingSeconds");
            StepTempStat = info.GetBoolean("stepTempStat");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("stageType", (byte) StageType);
            info.AddValue("steps", Steps);
            info.AddValue("cycleCount", (ushort) CycleCount);
            info.AddValue("stepHoldingSeconds", StepHoldingSeconds);
            info.AddValue("stepTempStat", StepTempStat);
         
       
        }

        #endregion
    }
}
