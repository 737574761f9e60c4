/*
 * Records one temperature sample: target, cover and measured temperatures as 16-bit integers plus
 * a seconds count. Equality, cloning and serialization all work field by field.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RunTemp : ICesModel<RunTemp>
    {
        const int schema = 1;

        public short TargetTemp { get; set; }
        public short CoverTemp { get; set; }
        public short RealTemp { get; set; }
        public int Seconds { get; set; }

        public RunTemp()
        {
            
        }

        /// <summary>
        /// Compares all four fields; other must not be null.
        /// </summary>
        public bool AreEqual(RunTemp other)
        {
            return
                TargetTemp == other.TargetTemp &&
                CoverTemp == other.CoverTemp &&
                RealTemp == other.RealTemp &&
                Seconds == other.Seconds;
        }

        public RunTemp DeepClone()
        {
            // Every field is a value type, so a memberwise copy is already a full copy.
            return (RunTemp)this.MemberwiseClone();
        }

        #region ISerializable

        /// <summary>
        /// The reads must match the written types: Int16 for the three temperatures and Int32 for
        /// Seconds.
        /// </summary>
        protected RunTemp(SerializationInfo info, StreamingContext context)
        {
            int _schema = info.GetInt32("schema");

            TargetTemp = info.GetInt16("TargetTemp");
            CoverTemp = info.GetInt16("CoverTemp");
            RealTemp = info.GetInt16("RealTemp");
            Seconds = info.GetInt32("Seconds");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("TargetTemp", TargetTemp);
            info.AddValue("CoverTemp", CoverTemp);
            info.AddValue("RealTemp", RealTemp);
            info.AddValue("Seconds", Seconds);
        }
        #endregion ISerializable
    }
}
