/*
 * A snapshot of a run's live status: current stage, step and cycle, target and cover temperatures,
 * up to six sensor readings, cover state, timers and an auto-gain flag. RealTemp picks one sensor
 * reading according to RealTempSensor. UpdateFrom copies another snapshot's readings into this
 * one, AreEqual compares them and ToString renders them as one line. The serialization pair writes
 * them, with later schema versions adding Temp4 and then Temp5 and Temp6.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RuntimeInfo
    {
        const int schema = 3;

        // int data segment
        public int RunStage { get; set; }             // 4 bytes 
        public int RunStep { get; set; }             // 4 bytes 
        public int RunCycle { get; set; }             // 4 byte

        // double data segment        
        public double TargetTemp { get; set; }        // 8 bytes

        /// <summary>
        /// Chooses which reading RealTemp returns; the constructor sets it to LeftSensor unless
        /// given another sensor.
        /// </summary>
        public TempSensor RealTempSensor { get; set; }

        public double CoverTemp { get; set; }         // 8 bytes

        /// <summary>
        /// Derived, not stored. For example, with RealTempSensor set to RightSensor it returns
        /// RightTemp, and FourSensor maps to Temp4. Any other sensor value falls back to LeftTemp.
        /// Temp5 and Temp6 are never chosen here.
        /// </summary>
        public double RealTemp
        {
            get
            {
                switch (RealTempSensor)
                {
                    case TempSensor.LeftSensor: return LeftTemp;
                    case TempSensor.MiddleSensor: return MiddleTemp;
                    case TempSensor.RightSensor: return RightTemp;
                    case TempSensor.FourSensor: return Temp4;
                    default: return LeftTemp;
                }
            }
        }

        public double LeftTemp { get; set; }
        public double MiddleTemp { get; set; }
        public double RightTemp { get; set; }

        public CoverState CoverState { get; set; }

        // int data segment
        public int RunSeconds { get; set; }           // 4 bytes
        public int LeaveRunSeconds { get; set; }      // 4 bytes
        public int RunStepLeaveSeconds { get; set; }   // 4 bytes
        public int remainingTime { get; set; }         // 4 bytes

        public int CycleCount { get; set; }           // 4 bytes

        // bool data segment
        public bool IsAutoGaining { get; set; }       // 1 byte

        public double Temp4 {get; set;}
        public double Temp5 { get; set; }
        public double Temp6 { get; set; }

        /// <summary>
        /// Copies every reading field from other but not RealTempSensor. This object keeps its own
        /// sensor choice, and its RealTemp reads that sensor over the copied values. No field
        /// depends on another, so the order of assignments does not matter.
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
        /// Compares field by field with exact double equality, so readings that differ only by
        /// rounding count as different. RealTempSensor is not compared, and other must not be null.
        /// </summary>
        public bool AreEqual(RuntimeInfo other)
        {
            if (RunStage != other.RunStage)
                return false;
            if (RunStep != other.RunStep)
                return false;
            if (RunCycle != other.RunCycle)
                return false;
            if (TargetTemp != other.TargetTemp)
                return false;
            if (CoverTemp != other.CoverTemp)
                return false;
            if (LeftTemp != other.LeftTemp ||
                MiddleTemp != other.MiddleTemp ||
                RightTemp != other.RightTemp)
                return false;
            if (CoverState != other.CoverState)
                return false;
            if (RunSeconds != other.RunSeconds)
                return false;
            if (LeaveRunSeconds != other.LeaveRunSeconds)
                return false;
            if (RunStepLeaveSeconds != other.RunStepLeaveSeconds)
                return false;
            if (remainingTime != other.remainingTime)
                return false;
            if (CycleCount != other.CycleCount)
                return false;
            if (IsAutoGaining != other.IsAutoGaining)
                return false;
            if (Temp4 != other.Temp4 || Temp5 != other.Temp5 || Temp6 != other.Temp6)
                return false;
            return true;
        }

        /// <summary>
        /// MemberwiseClone copies every field, including RealTempSensor.
        /// </summary>
        public RuntimeInfo DeepClone()
        {
            return (RuntimeInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds one comma-separated line of name=value pairs, such as
        /// "RunStage=1,RunCycle=3,CycleCount=40,...", ending with Temp6 and no trailing comma.
        /// RealTemp shows the selected sensor's value in place of the separate Left, Middle and
        /// Right readings. Numbers are formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendFormat("RunStage={0}", RunStage).Append(",");
            builder.AppendFormat("RunCycle={0}", RunCycle).Append(",");
            builder.AppendFormat("CycleCount={0}", CycleCount).Append(",");
            builder.AppendFormat("RunStep={0}", RunStep).Append(",");
            builder.AppendFormat("TargetTemp={0}", TargetTemp).Append(",");
            builder.AppendFormat("CoverTemp={0}", CoverTemp).Append(",");
            builder.AppendFormat("RealTemp={0}", RealTemp).Append(",");
            builder.AppendFormat("CoverState={0}", CoverState).Append(",");
            builder.AppendFormat("RunSeconds={0}", RunSeconds).Append(",");
            builder.AppendFormat("LeaveRunSeconds={0}", LeaveRunSeconds).Append(",");
            builder.AppendFormat("RunStepLeaveSeconds={0}", RunStepLeaveSeconds).Append(",");
            builder.AppendFormat("remainingTime={0}", remainingTime).Append(",");
            builder.AppendFormat("IsAutoGaining={0}", IsAutoGaining).Append(",");
            builder.AppendFormat("Temp4={0}", Temp4).Append(",");
            builder.AppendFormat("Temp5={0}", Temp5).Append(",");
            builder.AppendFormat("Temp6={0}", Temp6);
            return builder.ToString();
        }

        /// <summary>
        /// Defaults to the left sensor, so RealTemp returns LeftTemp unless another sensor is
        /// given.
        /// </summary>
        public RuntimeInfo(TempSensor tempSensor = TempSensor.LeftSensor)
        {
            RealTempSensor = tempSensor;
        }

        #region ISerializable
        protected RuntimeInfo(SerializationInfo info, StreamingContext context)
        {
            // Every field written since schema 1 is read without checks; only the later sensor
            // readings depend on the schema value.
            int _schema = info.GetInt32("schema");

            RunStage = info.GetValue<int>("RunStage");
            RunStep = info.GetValue<int>("RunStep");
            RunCycle = info.GetValue<int>("RunCycle");
            TargetTemp = info.GetValue<double>("TargetTemp");
            CoverTemp = info.GetValue<double>("CoverTemp");
            LeftTemp = info.GetValue<double>("LeftTemp");
            MiddleTemp = info.GetValue<double>("MiddleTemp");
            RightTemp = info.GetValue<double>("RightTemp");
            CoverState = info.GetValue<CoverState>("CoverState");
            RunSeconds = info.GetValue<int>("RunSeconds");
            LeaveRunSeconds = info.GetValue<int>("LeaveRunSeconds");
            RunStepLeaveSeconds = info.GetValue<int>("RunStepLeaveSeconds");
            CycleCount = info.GetValue<int>("CycleCount");
            IsAutoGaining = info.GetValue<bool>("IsAutoGaining");
         
            // Schema 1 streams lack Temp4, which then keeps its default of 0.
            if (_schema > 1)
            {
                Temp4 = info.GetDouble("Temp4");
            }

            // Temp5 and Temp6 exist only from schema 3; older streams leave both at 0.
            if (_schema > 2)
            {
                Temp5 = info.GetDouble("Temp5");
                Temp6 = info.GetDouble("Temp6");
            }
        }

        /// <summary>
        /// Always writes the newest layout, including Temp4 to Temp6, under the current schema
        /// number.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("RunStage", RunStage);
            info.AddValue("RunStep", RunStep);
            info.AddValue("RunCycle", RunCycle);
            info.AddValue("TargetTemp", TargetTemp);
            info.AddValue("CoverTemp", CoverTemp);
            info.AddValue("LeftTemp", LeftTemp);
            info.AddValue("MiddleTemp", MiddleTemp);
            info.AddValue("RightTemp", RightTemp);
            info.AddValue("CoverState", CoverState);
            info.AddValue("RunSeconds", RunSeconds);
            info.AddValue("LeaveRunSeconds", LeaveRunSeconds);
            info.AddValue("RunStepLeaveSeconds", RunStepLeaveSeconds);
            info.AddValue("CycleCount", CycleCount);
            info.AddValue("IsAutoGaining", IsAutoGaining);
            info.AddValue("Temp4", Temp4);
            info.AddValue("Temp5", Temp5);
            info.AddValue("Temp6", Temp6);
        } 
        #endregion ISerializable
    }
}
