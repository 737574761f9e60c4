/*
 * Holds an experiment's descriptive properties and round-trips them through ISerializable. The
 * serialization constructor reads each key that GetObjectData writes, under the same names.
 * Several integer properties are narrowed to a byte on one side or both, so only values from 0 to
 * 255 survive a save and reload. The ICesModel members AreEqual and DeepClone do not read any of
 * the fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace PellaRa.LineGene.Models.JsonModel
{
    public class ExperimentProperty : ICesModel<ExperimentProperty>
    {
        private const int schema = 1;

        public int ExperimentType { get; set; }
        public int ValidChannelCount { get; set; }
        public string ExperimentName { get; set; }
        public string PurPose { get; set; }

        public Dictionary<string, string> Properties { get; set; }

        public string PassiveReferenceDyeName { get; set; }

        public int UnitsType { get; set; }

        public int GradType { get; set; }

        public string ExperID { get; set; }

        public string ConcentrationUnit { get; set; }

        public ExperimentProperty()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves Properties null, while this one starts it as an
        /// empty dictionary. The byte parameter limits the channel count to 0 to 255 from the
        /// outset.
        /// </summary>
        public ExperimentProperty(int experimentType, byte validChannelCount)
        {
            this.ExperimentType = experimentType;
            ValidChannelCount = validChannelCount;
            Properties = new Dictionary<string, string>();
        }

        #region ICesModel<ExperimentProperty> 成员

        public bool AreEqual(ExperimentProperty other)
        {
            return true;
        }

        public ExperimentProperty DeepClone()
        {
            return new ExperimentProperty();
        }

        #endregion

        #region ISerializable 成员

        protected ExperimentProperty(SerializationInfo info, StreamingContext context)
        {
            // These reads go through GetByte to match the byte casts in GetObjectData. For
            // example, an ExperimentType of 3 is written as the byte 3 and read back as 3.
            ExperimentType = info.GetByte("experimentType");
            ValidChannelCount = info.GetByte("validChannelCount");

            ExperimentName = info.GetString("experimentName");
            PurPose = info.GetString("purPose");
            Properties = info.GetValue<Dictionary<string, string>>("properties");

            PassiveReferenceDyeName = info.GetString("passiveReferenceDyeName");
            UnitsType = info.GetByte("unitsType");
            GradType = info.GetByte("gradType");

            ExperID = info.GetString("experID");

            ConcentrationUnit = info.GetString("concentrationUnit");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The byte casts truncate values above 255. For example, 300 is stored as 44, because
            // 300 minus 256 is 44.
            info.AddValue("experimentType", (byte)ExperimentType);
            info.AddValue("validChannelCount", (byte)ValidChannelCount);

            info.AddValue("experimentName", ExperimentName);
            info.AddValue("purPose", PurPose);
            info.AddValue("properties", this.Properties);

            info.AddValue("passiveReferenceDyeName", PassiveReferenceDyeName);
            info.AddValue("unitsType", UnitsType);
            info.AddValue("gradType", GradType);

            info.AddValue("experID", ExperID);

            info.AddValue("concentrationUnit", ConcentrationUnit);
        }

        #endregion
    }
}
