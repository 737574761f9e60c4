/*
 * Holds four proportion values, P1 to P4, set through its one public constructor. Comparison
 * checks each with exact double equality, and cloning copies all four. Unlike the other single
 * models here, it writes no schema entry, so the reader has no version to branch on, and any
 * change to the key set affects streams already written.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ProportionSet : ICesModel<ProportionSet>, ISerializable
    {
        public double P1 { get; set; }

        public double P2 { get; set; }
        public double P3 { get; set; }
        public double P4 { get; set; }

        public ProportionSet(double P1, double P2, double P3, double P4)
        {
            this.P1 = P1;
            this.P2 = P2;
            this.P3 = P3;
            this.P4 = P4;
        }

        #region IComparable<ProportionSet> 成员

        /// <summary>
        /// Returns false at the first differing value, checking P1 through P4 in order.
        /// </summary>
        public bool AreEqual(ProportionSet other)
        {
            if (this.P1 != other.P1)
                return false;
            if (this.P2 != other.P2)
                return false;
            if (this.P3 != other.P3)
                return false;
            if (this.P4 != other.P4)
                return false;
            return true;
        }

        #endregion

        #region ICloneable 成员

        public ProportionSet DeepClone()
        {
            // All four values are doubles, so the copy shares nothing with the original.
            return new ProportionSet(this.P1, this.P2, this.P3, this.P4)
            {
                P1 = this.P1,
                P2 = this.P2,
                P3 = this.P3,
                P4 = this.P4,
            };
        }

        #endregion

        #region 序列化 
        protected ProportionSet(SerializationInfo info, StreamingContext context)
        {
            // Reads the four keys with no version check, so each must be present in the stream.
            this.P1 = info.GetDouble("P1");
            this.P2 = info.GetDouble("P2");
            this.P3 = info.GetDouble("P3");
            this.P4 = info.GetDouble("P4");
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("P1", this.P1);
            info.AddValue("P2", this.P2);
            info.AddValue("P3", this.P3);
            info.AddValue("P4", this.P4);
        }
        #endregion
    }
}
