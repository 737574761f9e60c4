/*
 * Records one instrument run: serial number, start and end times, message, program, temperature
 * log and instrument version. It offers field-by-field comparison, a deep copy and versioned
 * serialization. totalTime takes part in none of these.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Models.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable()]
    public class RunInfo : ICesModel<RunInfo>, System.Runtime.Serialization.ISerializable
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RunInfo"/> class.
        /// </summary>
        public RunInfo()
        {
            // Times start at DateTime.MinValue and Temps starts as an empty collection. A fresh
            // instance can therefore be compared, cloned and serialized without Temps being null.
            this.StartTime = DateTime.MinValue;
            this.EndTime = DateTime.MinValue;
            this.Temps = new RunTempCollection();
        }
        #endregion

        #region public fileds

        public string SerialNo { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Message { get; set; }

        public RunProgram Program { get; set; }

        public RunTempCollection Temps { get; private set; }

        public string totalTime { get; set; }

        public byte InstrumentVersion { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Times are compared exactly. Programs are equal when both are null, or when both are
        /// present and equal by their own AreEqual. other must not be null, because its members are
        /// read without a check.
        /// </summary>
        public bool AreEqual(RunInfo other)
        {
            if (this.SerialNo != other.SerialNo
                || this.StartTime != other.StartTime
                || this.EndTime != other.EndTime
                || this.Message != other.Message) return false;
            else if ((this.Program == null && other.Program != null)
                || (this.Program != null && other.Program == null)) return false;
            else if (this.Program != null && !this.Program.AreEqual(other.Program)) return false;
            else if (this.InstrumentVersion != other.InstrumentVersion) return false;
            else if (!this.Temps.AreEqual(other.Temps)) return false;
            else return true;
        }

        public RunInfo DeepClone()
        {
            // Temps can be set here despite its private setter because this code is inside the
            // class. The copy gets its own cloned collection.
            var copy = new RunInfo()
            {
                SerialNo = this.SerialNo,
                StartTime = this.StartTime,
                EndTime = this.EndTime,
                Message = this.Message,
                InstrumentVersion = this.InstrumentVersion,
                Temps = this.Temps.DeepClone()
            };
            // A null Program stays null in the copy.
            if (this.Program != null)
                copy.Program = this.Program.DeepClone();
            return copy;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RunInfo"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected RunInfo(SerializationInfo info, StreamingContext context)
        {
            int schema = info.GetInt32("schema");

            this.SerialNo = info.GetString("SerialNo");
            this.StartTime = info.GetDateTime("StartTime");
            this.EndTime = info.GetDateTime("EndTime");
            this.Message = info.GetString("Message");
            this.Temps = info.GetValue<RunTempCollection>("Temps");

            // No Program entry is stored for a null program, so the ProgramIsNull flag written by
            // GetObjectData tells the reader whether to look for one.
            bool programIsNull = info.GetBoolean("ProgramIsNull");
            if (!programIsNull)
                this.Program = info.GetValue<RunProgram>("Program");

            // Schema 1 files have no InstrumentVersion, so it stays at the byte default of 0.
            if (schema >= 2)
                this.InstrumentVersion = info.GetByte("InstrumentVersion");
        }

        /// <summary>
        /// Increase this when adding a field, and read the field in the constructor only for
        /// schemas that contain it.
        /// </summary>
        const int schema = 2;
        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("SerialNo", this.SerialNo);
            info.AddValue("StartTime", this.StartTime);
            info.AddValue("EndTime", this.EndTime);
            info.AddValue("Message", this.Message);
            info.AddValue("Temps", this.Temps);
            
            bool programIsNull = (this.Program == null);
            info.AddValue("ProgramIsNull", programIsNull);
            if(!programIsNull) 
                info.AddValue("Program", this.Program);

            info.AddValue("InstrumentVersion", this.InstrumentVersion);
        }
        #endregion
    }
}
