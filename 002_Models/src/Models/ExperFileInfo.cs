/*
 * Record of one experiment file's metadata, with value equality, cloning and versioned
 * serialization. Every member is a value type or a string, so the MemberwiseClone in DeepClone
 * yields an independent copy. AreEqual and both serialization methods cover the same thirteen
 * properties, so a property added to one must be added to all three.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ExperFileInfo : ICesModel<ExperFileInfo>, ISerializable
    {
        public int ExperID { get; set; }
        public string ExperType { get; set; }
        public string ExperName { get; set; }
        public string ExperFullPath { get; set; }
        public string Notes { get; set; }
        public string SerialNo { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Purpose { get; set; }
        public bool Deleted { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }

        public int PlateType { get; set; }

        public ExperFileInfo()
        {
        }

        #region ICesModel<ExperFileInfo> ≥…‘±

        public ExperFileInfo DeepClone()
        {
            return (ExperFileInfo)this.MemberwiseClone();
        }

        public bool AreEqual(ExperFileInfo other)
        {
            // A null argument is unequal; strings compare by value with ==, and two null strings
            // count as equal.
            if (other == null) return false;
            return ExperID == other.ExperID
                && ExperType == other.ExperType
                && ExperName == other.ExperName
                && ExperFullPath == other.ExperFullPath
                && Notes == other.Notes
                && SerialNo == other.SerialNo
                && StartTime == other.StartTime
                && EndTime == other.EndTime
                && Purpose == other.Purpose
                && Deleted == other.Deleted
                && CreateTime == other.CreateTime
                && UpdateTime == other.UpdateTime
                && PlateType.Equals(other.PlateType);
        }
        #endregion

        #region ISerializable ≥…‘±
        /// <summary>
        /// GetObjectData writes this value under the "schema" key; the constructor below reads the
        /// stored value into a local of the same name that hides this constant.
        /// </summary>
        private const int schema = 0x2;
        /// <summary>
        /// Restores each property from the key that GetObjectData writes for it, PlateType
        /// included, without branching on the stored schema.
        /// </summary>
        protected ExperFileInfo(SerializationInfo info, StreamingContext context)
        {
            int schema = info.GetInt32("schema");
            this.ExperID = info.GetValue<int>("ExperID");
            this.ExperType = info.GetValue<string>("ExperType");
            this.ExperName = info.GetValue<string>("ExperName");
            this.ExperFullPath = info.GetValue<string>("ExperFullPath");
            this.Notes = info.GetValue<string>("Notes");
            this.SerialNo = info.GetValue<string>("SerialNo");
            this.StartTime = info.GetValue<DateTime>("StartTime");
            this.EndTime = info.GetValue<DateTime>("EndTime");
            this.Purpose = info.GetValue<string>("Purpose");
            this.Deleted = info.GetValue<bool>("Deleted");
            this.CreateTime = info.GetValue<DateTime>("CreateTime");
            this.UpdateTime = info.GetValue<DateTime>("UpdateTime");  
            
            this.PlateType = info.GetValue<int>("PlateType");
        }

        /// <summary>
        /// Writes the schema number first, then one entry per property under the property's own
        /// name.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ExperID", ExperID);
            info.AddValue("ExperType", ExperType);
            info.AddValue("ExperName", ExperName);
            info.AddValue("ExperFullPath", ExperFullPath);
            info.AddValue("Notes", Notes);
            info.AddValue("SerialNo", SerialNo);
            info.AddValue("StartTime", StartTime);
            info.AddValue("EndTime", EndTime);
            info.AddValue("Purpose", Purpose);
            info.AddValue("Deleted", Deleted);
            info.AddValue("CreateTime", CreateTime);
            info.AddValue("UpdateTime", UpdateTime);
            info.AddValue("PlateType", PlateType);
        }
        #endregion
    }
}
