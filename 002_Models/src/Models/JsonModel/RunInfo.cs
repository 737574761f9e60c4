/*
 * Records one instrument run: serial number, start and end times, a message, the instrument
 * version, the temperature log and the program that was run. The constructor creates Temps while
 * Program starts null. Equality therefore checks whether Program is null before comparing it, and
 * cloning copies Program only when it is set. Deserialization requires every key except "Message".
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RunInfo : ICesModel<RunInfo>, ISerializable
    {
        private const int schema = 2;
        public string SerialNo { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Message { get; set; }
        public RunProgram Program { get; set; }
        public RunTempCollection Temps { get; private set; }
        /// <summary>
        /// totalTime takes no part in equality, cloning or serialization, so it is lost on a copy
        /// or a round trip.
        /// </summary>
        public string totalTime { get; set; }
        public byte InstrumentVersion { get; set; }
        public RunInfo()
        {
            // Times start as empty strings, not null; AreEqual treats an empty time and a null
            // time as different.
            StartTime = string.Empty;
            EndTime = string.Empty;
            Temps = new RunTempCollection();

        }

        public bool AreEqual(RunInfo other)
        {
            if (SerialNo != other.SerialNo || StartTime != other.StartTime ||
                EndTime != other.EndTime || Message != other.Message)
            {
                return false;
            }
            // Passes only when both programs are null or both are set, so the Program.AreEqual
            // call below never receives a null argument.
            if ((Program == null && other.Program != null) ||
                Program != null && other.Program == null)
            {
                return false;
            }
            if (Program != null && !Program.AreEqual(other.Program))
            {
                return false;
            }

            if (InstrumentVersion != other.InstrumentVersion)
            {
                return false;
            }
            if (!Temps.AreEqual(other.Temps))
            {
                return false;
            }

            return true;
        }

        public RunInfo DeepClone()
        {
            var copy = new RunInfo
            {
                SerialNo = SerialNo,
                StartTime = StartTime,
                EndTime = EndTime,
                Message = Message,
                InstrumentVersion = InstrumentVersion,
                Temps = Temps.DeepClone()
            };
            // A null Program stays null in the copy.
            if (Program != null)
                copy.Program = Program.DeepClone();
            return copy;
        }


        #region Serialization
        protected RunInfo(SerializationInfo info, StreamingContext context)
        {
            SerialNo = info.GetString("serialNo");
            StartTime = info.GetString("startTime");
            EndTime = info.GetString("endTime");
            // Data without "Message" still loads, leaving Message null.
            try
            {
                Message = info.GetString("Message");
            }
            catch (Exception) { }

            Temps = info.GetValue<RunTempCollection>("temps");
            Program = info.GetValue<RunProgram>("program");
            // The instrument version is read as a byte, matching the byte property that
            // GetObjectData writes.
            InstrumentVersion = info.GetByte("instrumentVersion");
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("serialNo", SerialNo);
            info.AddValue("startTime", StartTime);
            info.AddValue("endTime", EndTime);
            info.AddValue("Message", Message);
            info.AddValue("temps", Temps);
            info.AddValue("program", Program);
            info.AddValue("instrumentVersion", InstrumentVersion);
        }
        #endregion
    }
}
