/*
 * Describes the thermal program for a run: cover temperature and cover switch, tube volume,
 * fast-control and tube-mode flags, a run mode number and the list of stages. Equality and cloning
 * cover all seven members; Stages is compared and deep-copied through RunStageCollection.
 * Serialization writes each member under its own key, and every key must be present to read it
 * back.
 */
using System;
using System.Runtime.Serialization;


namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RunProgram : ICesModel<RunProgram>, ISerializable
    {
        public double CoverTemp { get; set; }
        public bool IsCoverEnabled { get; set; }
        public double TubeVolume { get; set; }
        public bool IsFastControl { get; set; }
        public bool IsTubeMode { get; set; }
        public int RunMode { get; set; }
        public RunStageCollection Stages { get; private set; }
      
        /// <summary>
        /// A new program starts with the cover at 105 and enabled, tube volume 20, tube mode on,
        /// fast control off, run mode 1 and no stages.
        /// </summary>
        public RunProgram()
        {
            Stages = new RunStageCollection();
            CoverTemp = 105;
            IsCoverEnabled = true;
            TubeVolume = 20;
            IsFastControl = false;
            IsTubeMode = true;
            RunMode = 1;
        }

        /// <summary>
        /// Doubles are compared exactly, so a CoverTemp or TubeVolume that differs only by rounding
        /// makes two programs unequal.
        /// </summary>
        public bool AreEqual(RunProgram other)
        {
            return CoverTemp == other.CoverTemp &&
                   IsCoverEnabled == other.IsCoverEnabled && TubeVolume == other.TubeVolume &&
                   IsFastControl == other.IsFastControl && IsTubeMode == other.IsTubeMode &&
                   RunMode == other.RunMode && Stages.AreEqual(other.Stages);
        }

        public RunProgram DeepClone()
        {
            return new RunProgram
            {
                CoverTemp = CoverTemp,
                IsCoverEnabled = IsCoverEnabled,
                TubeVolume = TubeVolume,
                IsFastControl = IsFastControl,
                IsTubeMode = IsTubeMode,
                RunMode = RunMode,
                Stages = Stages.DeepClone(),
            };
        }


        #region Serialization

        protected RunProgram(SerializationInfo info, StreamingContext context)
        {
            CoverTemp = info.GetDouble("coverTemp");
            TubeVolume = info.GetDouble("tubeVolume");
            // RunMode is written as an int but read with GetInt16. Only values from -32768 to
            // 32767 read back; larger ones make the conversion throw.
            RunMode = info.GetInt16("runMode");
            Stages = info.GetValue<RunStageCollection>("stages");
            IsCoverEnabled = info.GetBoolean("coverEnabled");
            IsFastControl = info.GetBoolean("fastControl");
            IsTubeMode = info.GetBoolean("tubeMode");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("coverTemp", CoverTemp);
            info.AddValue("tubeVolume", TubeVolume);
            info.AddValue("runMode", RunMode);
            info.AddValue("stages", Stages);
            info.AddValue("coverEnabled", IsCoverEnabled);
            info.AddValue("fastControl", IsFastControl);
            info.AddValue("tubeMode", IsTubeMode);
        }

        #endregion
    }
}
