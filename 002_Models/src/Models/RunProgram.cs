/*
 * Describes a whole run: cover settings, tube volume, speed and mode flags, and the ordered stage
 * collection. The parameterless constructor sets defaults. UpdateFrom and DeepClone copy every
 * setting along with a deep copy of the stages. The deserialization constructor fills in values
 * missing from older schema versions.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RunProgram : ICesModel<RunProgram>
    {
        const int schema = 4;

        public double CoverTemp { get; set; }
        public bool IsCoverEnabled { get; set; }

        public double TubeVolume { get; set; }

        public bool IsFastControl { get; set; }

        public bool IsTubeMode { get; set; }

        //0-暂时没意义。
        //1-单机模式； 2-实时联网模式； 3-离线联网模式
        public int RunMode { get; set; }

        public RunStageCollection Stages { get; private set; }

        /// <summary>
        /// Defaults for a new program: cover temperature 105 with the cover on, volume 20, fast
        /// control off, tube mode on and run mode 2.
        /// </summary>
        public RunProgram()
        {
            Stages = new RunStageCollection();
            CoverTemp = 105;
            IsCoverEnabled = true;
            TubeVolume = 20;
            IsFastControl = false;   //默认关闭快速升降温
            IsTubeMode = true;   //默认为管模式
            RunMode = 2;      

        }

        public bool AreEqual(RunProgram other)
        {
            return
                CoverTemp == other.CoverTemp && 
                IsCoverEnabled == other.IsCoverEnabled &&
                TubeVolume == other.TubeVolume &&
                IsFastControl == other.IsFastControl &&
                this.IsTubeMode == other.IsTubeMode &&
                RunMode == other.RunMode &&
                Stages.AreEqual(other.Stages);
        }

        public RunProgram DeepClone()
        {
            return new RunProgram()
            {
                CoverTemp = CoverTemp,
                IsCoverEnabled = IsCoverEnabled,
                TubeVolume = TubeVolume,
                IsFastControl = IsFastControl,
                IsTubeMode = this.IsTubeMode,
                RunMode = RunMode,
                Stages = Stages.DeepClone()
            };
        }

        #region ISerializable

        protected RunProgram(SerializationInfo info, StreamingContext context)
        {
            int _schema = info.GetInt32("schema");

            CoverTemp = info.GetDouble("CoverTemp");
            TubeVolume = info.GetDouble("TubeVolume");
            // If RunMode is missing from the stream or cannot be read as a 16-bit value, the
            // program falls back to mode 1.
            try
            {
                RunMode = info.GetInt16("RunMode");
            }
            catch
            {
                RunMode = 1;
            }
            Stages = info.GetValue<RunStageCollection>("Stages");
            // Schema 1 streams have no cover flag, so the cover is treated as enabled.
            if (_schema > 1)
                IsCoverEnabled = info.GetBoolean("IsCoverEnabled");
            else
                IsCoverEnabled = true;
            // Schema 1 and 2 streams load with fast control on, unlike the constructor's default
            // of off.
            if (_schema > 2)
                IsFastControl = info.GetBoolean("IsFastControl");
            else
                IsFastControl = true;//新版软件强制开启快速升降温；
            // Streams before schema 4 load in non-tube mode, while new programs start in tube
            // mode.
            if (_schema > 3)
                IsTubeMode = info.GetBoolean("IsTubeMode");
            else
                IsTubeMode = false;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("CoverTemp", CoverTemp);
            info.AddValue("TubeVolume", TubeVolume);
            info.AddValue("Stages", Stages);
            info.AddValue("IsCoverEnabled", IsCoverEnabled);
            info.AddValue("IsFastControl", IsFastControl);
            info.AddValue("IsTubeMode", IsTubeMode);
            info.AddValue("RunMode", RunMode);
        }
        #endregion ISerializable

        /// <summary>
        /// Copies every setting from other and replaces Stages with a deep copy. Code still holding
        /// the previous Stages object therefore no longer sees this program's stages.
        /// </summary>
        public void UpdateFrom(RunProgram other)
        {
            IsCoverEnabled = other.IsCoverEnabled;
            CoverTemp = other.CoverTemp;
            TubeVolume = other.TubeVolume;
            Stages = other.Stages.DeepClone();
            IsFastControl = other.IsFastControl;
            IsTubeMode = other.IsTubeMode;
            RunMode = other.RunMode;
        }
    }
}
