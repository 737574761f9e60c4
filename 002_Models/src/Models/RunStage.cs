/*
 * Describes one stage of a run: its type, cycle count, hold time, a temperature flag, and an
 * ordered step collection that points back to this stage. ScanCount and GetScanIndex count the
 * steps flagged IsScan. Cloning and deserialization both reattach the step collection to the new
 * stage, so each step's Stage refers to its owner.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RunStage : ICesModel<RunStage>
    {
        const int schema = 2;

        public RunStepCollection Steps { get; private set; }
        public RunStageType StageType { get; set; }
        public int CycleCount { get; set; }
        public int StepHoldingSeconds { get; set; }

        /// <summary>
        /// Starts true, and streams older than schema 2 also load it as true.
        /// </summary>
        private bool _stepTempStat = true;
        public bool StepTempStat
        {
            get
            {
                return this._stepTempStat;
            }

            set
            {
                this._stepTempStat = value;
            }
        }

        /// <summary>
        /// Recounted from Steps on every read; nothing is cached.
        /// </summary>
        public int ScanCount
        {
            get
            {
                var cnt = 0;
                foreach(RunStep step in Steps)
                {
                    if(step.IsScan)
                    {
                        cnt += 1;
                    }
                }

                return cnt;
            }
        }

        /// <summary>
        /// Counts IsScan steps from index 0 through stepIndex inclusive, giving a 1-based position
        /// among scan steps. For example, with steps [scan, hold, scan], stepIndex 2 gives 2 and
        /// stepIndex 1 gives 1. A result of 0 means no scan step up to there.
        /// </summary>
        public int GetScanIndex(int stepIndex)
        {
            int scanIndex = 0;
            for(int i = 0; i <= stepIndex; i++)
            {
                if(Steps[i].IsScan)
                {
                    scanIndex += 1;
                }
            }

            return scanIndex;
        }

        public RunStage()
        {
            CycleCount = 1;
            Steps = new RunStepCollection(this);
        }

        public RunStage(RunStageType stageType)
        {
            Steps = new RunStepCollection(this);
            StageType = stageType;
            CycleCount = 1;
        }

        /// <summary>
        /// other must not be null. StepTempStat is not part of the comparison.
        /// </summary>
        public bool AreEqual(RunStage other)
        {
            if (StageType != other.StageType ||
                CycleCount != other.CycleCount ||
                StepHoldingSeconds != other.StepHoldingSeconds)
                return false;
            if (!Steps.AreEqual(other.Steps))
                return false;
            return true;
        }

        public RunStage DeepClone()
        {
            var copy = new RunStage()
            {
                StageType = StageType,
                CycleCount = CycleCount,
                StepHoldingSeconds = StepHoldingSeconds,
                StepTempStat = StepTempStat,
                Steps = Steps.DeepClone()
            };
            // Steps.DeepClone builds a collection with no owning stage, so the owner is set here,
            // which also points every copied step at the copy.
            copy.Steps.Stage = copy;

            return copy;
        }

        #region ISerializable

        protected RunStage(SerializationInfo info, StreamingContext context)
        {
            int _schema = info.GetInt32("schema");

            StageType = (RunStageType)info.GetByte("StageType");
            Steps = info.GetValue<RunStepCollection>("Steps");
            // The deserialized collection has no owner yet; this links it, and its steps, to the
            // stage being built.
            Steps.Stage = this;
            // Stored as ushort (see GetObjectData), so only cycle counts from 0 to 65535 survive a
            // save and load.
            CycleCount = info.GetUInt16("CycleCount");
            StepHoldingSeconds = info.GetInt32("StepHoldingSeconds");

            if(_schema < 2)
            {
                StepTempStat = true;
            }
            else
            {
                StepTempStat = info.GetBoolean("StepTempStat");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("StageType", (byte)StageType);
            info.AddValue("Steps", Steps);
            info.AddValue("CycleCount", (ushort)CycleCount);
            info.AddValue("StepHoldingSeconds", StepHoldingSeconds);
            info.AddValue("StepTempStat", StepTempStat);
        }
        #endregion ISerializable
    }
}
