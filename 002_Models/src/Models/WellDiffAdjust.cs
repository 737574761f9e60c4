/*
 * A serializable pair of doubles, Slop and Intercept, with exact equality, copying and a
 * schema-tagged serialized form.
 */
namespace PellaRa.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class WellDiffAdjust : ICesModel<WellDiffAdjust>, ISerializable
    {
        private const int schema = 1;

        public WellDiffAdjust() { }

        public double Slop { get; set; }
        public double Intercept { get; set; }

        /// <summary>
        /// Compares with exact floating-point inequality. For example, 0.1 + 0.2 and 0.3 differ,
        /// and a NaN in either value makes the object unequal even to its own clone.
        /// </summary>
        public bool AreEqual(WellDiffAdjust other)
        {
            if (this.Slop != other.Slop
                || this.Intercept != other.Intercept)
                return false;
            return true;
        }

        public WellDiffAdjust DeepClone()
        {
            return new WellDiffAdjust
            {
                Slop = this.Slop,
                Intercept = this.Intercept
            };
        }

        /// <summary>
        /// Reads the same keys that GetObjectData writes. "schema" is read first, so data without
        /// it fails to load.
        /// </summary>
        protected WellDiffAdjust(SerializationInfo info, StreamingContext context)
        {
            var peek = info.GetInt32("schema");
            this.Slop = info.GetValue<double>("Slop");
            this.Intercept = info.GetValue<double>("Intercept");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", WellDiffAdjust.schema);
            info.AddValue("Slop", this.Slop);
            info.AddValue("Intercept", this.Intercept);
        }
    }
}
