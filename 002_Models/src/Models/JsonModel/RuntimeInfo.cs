/*
 * Holds one snapshot of a run's live status: stage, step and cycle positions, target and cover
 * temperatures, readings from several sensors, a cover state, timers and an auto-gain flag.
 * RealTemp picks one sensor reading according to RealTempSensor, which is fixed at construction or
 * set later. UpdateFrom, AreEqual and ToString let callers refresh a shared instance from a new
 * snapshot, detect a change, and log it as text. A copy is made member by member.
 */
using System;
using System.Linq;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RuntimeInfo
    {
        private const int schema = 3;

        public int RunStage { get; set; }
        public int RunStep { get; set; }
        public int RunCycle { get; set; }
        public double TargetTemp { get; set; }
        public double CoverTemp { get; set; }
        public TempSensor RealTempSensor { get; set; }

        /// <summary>
        /// Temp4 is returned for FourSensor, and Temp5 and Temp6 are never chosen. Any sensor value
        /// without a case falls back to LeftTemp.
        /// </summary>
        public double RealTemp
        {
            get
            {
                switch (RealTempSensor)
                {
                    case TempSensor.LeftSensor:
                        return LeftTemp;
                    case TempSensor.MiddleSensor:
                        return MiddleTemp;
                    case TempSensor.RightSensor:
                        return RightTemp;
                    case TempSensor.FourSensor:
                         return Temp4;                        
                    default:
                        return LeftTemp;
                }
            }
        }

        public double LeftTemp { get; set; }
        public double MiddleTemp { get; set; }
        public double RightTemp { get; set; }
        public int CoverState { get; set; }
        public int RunSeconds { get; set; }
        public int LeaveRunSeconds { get; set; }
        public int RunStepLeaveSeconds { get; set; }
        public int remainingTime { get; set; }
        public int CycleCount { get; set; }
        public bool IsAutoGaining { get; set; }
        public double Temp4 { get; set; }
        public double Temp5 { get; set; }
        public double Temp6 { get; set; }

        /// <summary>
        /// Copies every status value except RealTempSensor, so the receiving instance keeps its own
        /// sensor choice and RealTemp may report a different reading than it does on other.
        /// </summary>
        public void UpdateFrom(RuntimeInfo other)
        {
            RunStage = other.RunStage;
            RunStep = other.RunStep;
            RunCycle = other.RunCycle;
            TargetTemp = other.TargetTemp;
            CoverTemp = other.CoverTemp;
            LeftTemp = other.LeftTemp;
            MiddleTemp = other.MiddleTemp;
            RightTemp = other.RightTemp;
            CoverState = other.CoverState;
            RunSeconds = other.RunSeconds;
            LeaveRunSeconds = other.LeaveRunSeconds;
            RunStepLeaveSeconds = other.RunStepLeaveSeconds;
            remainingTime = other.remainingTime;
            CycleCount = other.CycleCount;
            IsAutoGaining = other.IsAutoGaining;
            Temp4 = other.Temp4;
            Temp5 = other.Temp5;
            Temp6 = other.Temp6;
        }

        /// <summary>
        /// Compares the same set of values that UpdateFrom copies, so RealTempSensor does not
        /// affect the result. Doubles are compared exactly, with no tolerance.
        /// </summary>
        public bool AreEqual(RuntimeInfo other)
        {
            return RunStage == other.RunStage
                && RunStep == other.RunStep
                && RunCycle == other.RunCycle
                && TargetTemp == other.TargetTemp
                && CoverTemp == other.CoverTemp
                && LeftTemp == other.LeftTemp
                && MiddleTemp == other.MiddleTemp
                && RightTemp == other.RightTemp
                && CoverState == other.CoverState
                && RunSeconds == other.RunSeconds
                && LeaveRunSeconds == other.LeaveRunSeconds
                && RunStepLeaveSeconds == other.RunStepLeaveSeconds
                && remainingTime == other.remainingTime
                && CycleCount == other.CycleCount
                && IsAutoGaining == other.IsAutoGaining
                && Temp4 == other.Temp4
                && Temp5 == other.Temp5
                && Temp6 == other.Temp6;
        }

        /// <summary>
        /// Every property holds a number, a flag or the sensor selection, so the member-wise copy
        /// shares nothing with the source.
        /// </summary>
        public RuntimeInfo DeepClone()
        {
            return this.MemberwiseClone() as RuntimeInfo;
        }


        /// <summary>
        /// Produces a comma-separated list of name=value pairs for logging. Only the selected
        /// sensor's reading appears, as RealTemp; LeftTemp, MiddleTemp and RightTemp are not listed
        /// separately.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder newsb = new System.Text.StringBuilder();
            newsb.AppendFormat("RunStage={0}", this.RunStage).Append(",");
            newsb.AppendFormat("RunCycle={0}", RunCycle).Append(",");
            newsb.AppendFormat("CycleCount={0}", CycleCount).Append(",");
            newsb.AppendFormat("RunStep={0}", this.RunStep).Append(",");
            newsb.AppendFormat("TargetTemp={0}", TargetTemp).Append(",");
            newsb.AppendFormat("CoverTemp={0}", CoverTemp).Append(",");
            newsb.AppendFormat("RealTemp={0}", RealTemp).Append(",");
            newsb.AppendFormat("CoverState={0}", this.CoverState).Append(",");
            newsb.AppendFormat("RunSeconds={0}", RunSeconds).Append(",");
            newsb.AppendFormat("LeaveRunSeconds={0}", LeaveRunSeconds).Append(",");
            newsb.AppendFormat("RunStepLeaveSeconds={0}", RunStepLeaveSeconds).Append(",");
            newsb.AppendFormat("remainingTime={0}", remainingTime).Append(",");
            newsb.AppendFormat("IsAutoGaining={0}", IsAutoGaining).Append(",");
            newsb.AppendFormat("Temp4={0}", Temp4).Append(",");
            newsb.AppendFormat("Temp5={0}", Temp5).Append(",");
            newsb.AppendFormat("Temp6={0}", Temp6);
            return newsb.ToString();
        }

        #region Constructors

        /// <summary>
        /// Defaults to the left sensor when the caller does not name one, matching the fallback
        /// branch of RealTemp.
        /// </summary>
        public RuntimeInfo(TempSensor tempSensor=TempSensor.LeftSensor)
        {
            RealTempSensor = tempSensor;
        }
        #endregion Constructors

        #region Serialize relative

        /// <summary>
        /// Every key read here is required, and neither remainingTime nor RealTempSensor is read,
        /// so both keep their default values after this constructor runs.
        /// </summary>
        protected RuntimeInfo(SerializationInfo info, StreamingContext context)
        {

            this.RunStage = info.GetValue<int>("runStage");
            this.RunStep = info.GetValue<int>("runStep");
            this.RunCycle = info.GetValue<int>("runCycle");
            this.TargetTemp = info.GetValue<double>("targetTemp");
            this.CoverTemp = info.GetValue<double>("coverTemp");
            this.LeftTemp = info.GetValue<double>("leftTemp");
            this.MiddleTemp = info.GetValue<double>("middleTemp");

            this.RightTemp = info.GetValue<double>("rightTemp");
            this.CoverState = info.GetValue<int>("coverState");
            this.RunSeconds = info.GetValue<int>("runSeconds");
            this.LeaveRunSeconds = info.GetValue<int>("leaveRunSeconds");
            this.RunStepLeaveSeconds = info.GetValue<int>("runStepLeaveSeconds");
            this.CycleCount = info.GetValue<int>("cycleCount");

            this.IsAutoGaining = info.GetValue<bool>("isAutoGaining");

            Temp4 = info.GetDouble("temp4");
            Temp5 = info.GetDouble("temp5");
            Temp6 = info.GetDouble("temp6");
        }

        /// <summary>
        /// Writes the same keys the serialization constructor reads; remainingTime and
        /// RealTempSensor are not written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("runStage", this.RunStage);
            info.AddValue("runStep", this.RunStep);
            info.AddValue("runCycle", this.RunCycle);
            info.AddValue("targetTemp", this.TargetTemp);
            info.AddValue("coverTemp", this.CoverTemp);
            info.AddValue("leftTemp", this.LeftTemp);
            info.AddValue("middleTemp", this.MiddleTemp);

            info.AddValue("rightTemp", this.RightTemp);
            info.AddValue("coverState", this.CoverState);
            info.AddValue("runSeconds", this.RunSeconds);
            info.AddValue("leaveRunSeconds", this.LeaveRunSeconds);
            info.AddValue("runStepLeaveSeconds", this.RunStepLeaveSeconds);
            info.AddValue("cycleCount", this.CycleCount);

            info.AddValue("isAutoGaining", this.IsAutoGaining);
            info.AddValue("temp4", Temp4);
            info.AddValue("temp5", Temp5);
            info.AddValue("temp6", Temp6);
        }

        #endregion


    }
}
