/*
 * Describes one experiment. Its type and usable channel count are typed fields, and every text
 * attribute is kept under a fixed key in a StringProperties bag and exposed through a property.
 * Equality and cloning cover both parts, and the serialization pair writes and reads the same four
 * entries, with ExperimentType stored as a byte.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ExperimentProperty : ICesModel<ExperimentProperty>
    {
        const int schema = 1;

        /// <summary>
        /// The single store behind every text property below; each one is kept under a key equal to
        /// its own property name.
        /// </summary>
        public StringProperties Properties { get; private set; }
        public ExperimentType ExperimentType { get; private set; }
        public byte ValidChannelCount { get; set; }

        public string Purpose { get { return Properties.Get("Purpose"); } set { Properties.Set("Purpose", value); } }
        public string Name { get { return Properties.Get("Name"); } set { Properties.Set("Name", value); } }
        public string LangName { get { return Properties.Get("LangName"); } set { Properties.Set("LangName", value); } }
        public string UserName { get { return Properties.Get("UserName"); } set { Properties.Set("UserName", value); } }
        public string UserID { get { return Properties.Get("UserID"); } set { Properties.Set("UserID", value); } }
        public string UpdateUserID { get { return Properties.Get("UpdateUserID"); } set { Properties.Set("UpdateUserID", value); } }
        public string CreateUserID { get { return Properties.Get("CreateUserID"); } set { Properties.Set("CreateUserID", value); } }
        public string ExperID { get { return Properties.Get("ExperID"); } set { Properties.Set("ExperID", value); } }
        public string Comment { get { return Properties.Get("Comment"); } set { Properties.Set("Comment", value); } }
        /// <summary>
        /// An empty string and "None" are both stored as null, so either choice leaves no dye name
        /// in the bag.
        /// </summary>
        public string PassiveReferenceDyeName { get { return Properties.Get("PassiveReferenceDyeName"); } set { Properties.Set("PassiveReferenceDyeName", value == string.Empty || value == "None" ? null : value); } }
        /// <summary>
        /// This setter and the StandardGradient setter below store an empty string as null instead
        /// of keeping it.
        /// </summary>
        public string ConcentrationUnit { get { return Properties.Get("ConcentrationUnit"); } set { Properties.Set("ConcentrationUnit", value == string.Empty ? null : value); } }
        public string StandardGradient { get { return Properties.Get("StandardGradient"); } set { Properties.Set("StandardGradient", value == string.Empty ? null : value); } }
        /// <summary>
        /// Starts with an empty property bag. After construction, ExperimentType changes only
        /// through SetTypeHRM or deserialization, while ValidChannelCount stays publicly settable.
        /// </summary>
        public ExperimentProperty(ExperimentType experimentType, byte validChannelCount)
        {
            ExperimentType = experimentType;
            ValidChannelCount = validChannelCount;
            Properties = new StringProperties();
        }

        public void SetTypeHRM()
        {
            ExperimentType = ExperimentType.HRM;
        }

        /// <summary>
        /// other must not be null. The type, the channel count and the whole property bag must all
        /// match.
        /// </summary>
        public bool AreEqual(ExperimentProperty other)
        {
            if (ExperimentType != other.ExperimentType ||
                ValidChannelCount != other.ValidChannelCount)
                return false;
            if (!Properties.AreEqual(other.Properties))
                return false;
            return true;
        }

        /// <summary>
        /// The empty bag made by the constructor is swapped for Properties.DeepClone(), so the
        /// clone gets its own copy of the text attributes rather than this instance's bag.
        /// </summary>
        public ExperimentProperty DeepClone()
        {
            return new ExperimentProperty(ExperimentType, ValidChannelCount)
            {
                Properties = Properties.DeepClone()
            };
        }

        #region ISerializable

        protected ExperimentProperty(SerializationInfo info, StreamingContext context)
        {
            int _schema = info.GetInt32("schema");

            // The enum travels as a byte, matching the cast in GetObjectData, so its values must
            // fit in a byte to round-trip.
            ExperimentType = (ExperimentType)info.GetByte("ExperimentType");
            Properties = info.GetValue<StringProperties>("Properties");
            ValidChannelCount = info.GetByte("ValidChannelCount");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ExperimentType", (byte)ExperimentType);
            info.AddValue("ValidChannelCount", ValidChannelCount);
            info.AddValue("Properties", Properties);
        }
        #endregion ISerializable
    }
}
