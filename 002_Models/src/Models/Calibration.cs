/*
 * Holds a calibration made of an optional FlrProportion, a required Gain, an optional Crosstalk
 * and a passive reference dye name, and supports value comparison, deep copying and binary
 * serialization. An optional part counts as enabled exactly when it is non-null, and that flag
 * drives all three operations. AreEqual compares the flags before the parts. GetObjectData writes
 * a part only when its flag is set, so the deserializing constructor reads the flag first to learn
 * whether the entry exists.
 */
namespace PellaRa.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    using System.Xml.Serialization;

    [Serializable]
    public class Calibration : ICesModel<Calibration>, ISerializable
    {
        /// <summary>
        /// Backing field for Gain. It is set in the constructor and guarded by the setter, so it is
        /// non-null on any instance built through them.
        /// </summary>
        private CaliGain _gain;
        private const int schema = 1;
        public CaliFlrProportion FlrProportion { get; set; }
        public bool FlrProportionEnabled { get { return FlrProportion != null; } }

        public CaliGain Gain
        {
            get { return _gain; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Gain");
                _gain = value;
            }
        }
        public CaliCrosstalk Crosstalk { get; set; }
        public bool CrosstalkEnabled { get { return Crosstalk != null; } }
        public string PassiveReferenceDyeName { get; set; }


        public Calibration()
        {
            _gain = new CaliGain();
        }

        /// <summary>
        /// Expects a non-null other. The enabled flags must match first, so the part-wise AreEqual
        /// calls run only when both sides hold that part. The dye names use string value
        /// comparison, so two null names count as equal.
        /// </summary>
        public bool AreEqual(Calibration other)
        {
            if (this.FlrProportionEnabled != other.FlrProportionEnabled)
                return false;
            if (this.FlrProportionEnabled && !this.FlrProportion.AreEqual(other.FlrProportion))
                return false;
            if (!this.Gain.AreEqual(other.Gain))
                return false;
            if (this.CrosstalkEnabled != other.CrosstalkEnabled)
                return false;
            if (this.CrosstalkEnabled && !this.Crosstalk.AreEqual(other.Crosstalk))
                return false;
            if (this.PassiveReferenceDyeName != other.PassiveReferenceDyeName)
                return false;
            return true;
        }

        public Calibration DeepClone()
        {
            return new Calibration
            {
                FlrProportion = CesModelHelper.DeepClone(this.FlrProportion),
                Gain = CesModelHelper.DeepClone(this.Gain),
                Crosstalk = CesModelHelper.DeepClone(this.Crosstalk),
                PassiveReferenceDyeName = this.PassiveReferenceDyeName
            };
        }

        /// <summary>
        /// SerializationInfo lookups are by name, and reading a missing key throws. Checking the
        /// stored flag first avoids asking for an optional part that was never written.
        /// </summary>
        protected Calibration(SerializationInfo info, StreamingContext context)
        {
            var peek = info.GetInt32("schema");
            var flrProportionEnabled = info.GetBoolean("FlrProportionEnabled");
            if (flrProportionEnabled)
                this.FlrProportion = info.GetValue<CaliFlrProportion>("FlrProportion");

            this.Gain = info.GetValue<CaliGain>("Gain");

            var crosstalkEnabled = info.GetBoolean("CrosstalkEnabled");
            if (crosstalkEnabled)
                this.Crosstalk = info.GetValue<CaliCrosstalk>("Crosstalk");

            this.PassiveReferenceDyeName = info.GetString("PassiveReferenceDyeName");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", Calibration.schema);
            info.AddValue("FlrProportionEnabled", this.FlrProportionEnabled);
            if (this.FlrProportionEnabled)
                info.AddValue("FlrProportion", this.FlrProportion);

            info.AddValue("Gain", this.Gain);

            info.AddValue("CrosstalkEnabled", this.CrosstalkEnabled);
            if (this.CrosstalkEnabled)
                info.AddValue("Crosstalk", this.Crosstalk);

            info.AddValue("PassiveReferenceDyeName", this.PassiveReferenceDyeName);
        }
    }
}
