/*
 * Aggregates a device calibration: a required gain part, optional fluorescence-proportion and
 * crosstalk parts that count as present when non-null, and a passive reference dye name.
 * Serialization writes an enabled flag before each optional part and writes the part only when it
 * is enabled. The deserializing constructor reads those flags to decide which parts to read.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    /// <summary>
    /// 校准
    /// </summary>
    [Serializable]
    public class Calibration : ICesModel<Calibration>, ISerializable
    {
        private const int schema = 1;

        public CaliFlrProportion FlrProportion { get; set; }

        public bool FlrProportionEnabled { get { return FlrProportion != null; } }

        private CaliGain _gain;

        public CaliGain Gain
        {
            get
            {
                return _gain;
            }
            set
            {
                // Gain can never be set to null, so the rest of the class uses it without checks.
                // The parameterless constructor gives it a default instance.
                if (value == null) throw new ArgumentNullException("Gain");
                _gain = value;
            }
        }

        public CaliCrosstalk Crosstalk { get; set; }

        public bool CrosstalkEnabled { get { return Crosstalk != null; } }

        public string PassiveReferenceDyeName { get; set; }

        public Calibration()
        {
            Gain = new CaliGain();
        }

        public bool AreEqual(Calibration other)
        {
            //flrProportion
            if (FlrProportionEnabled != other.FlrProportionEnabled) return false;
            // The flags are compared first, so FlrProportion.AreEqual is reached only when both
            // sides have the part.
            if (FlrProportionEnabled)
            {
                if (!FlrProportion.AreEqual(other.FlrProportion)) return false;
            }
            //gain
            if (!Gain.AreEqual(other.Gain)) return false;
            //crosstalk
            if (CrosstalkEnabled != other.CrosstalkEnabled) return false;
            if (CrosstalkEnabled)
            {
                if (!Crosstalk.AreEqual(other.Crosstalk)) return false;
            }
            if (PassiveReferenceDyeName != other.PassiveReferenceDyeName) return false;
            return true;
        }

        public Calibration DeepClone()
        {
            return new Calibration
            {
                FlrProportion = CesModelHelper.DeepClone(FlrProportion),
                Gain = CesModelHelper.DeepClone(Gain),
                Crosstalk = CesModelHelper.DeepClone(Crosstalk),
                PassiveReferenceDyeName = PassiveReferenceDyeName,
            };
        }

        #region Serializable Support
        protected Calibration(SerializationInfo info, StreamingContext context)
        {
            bool flrProportionEnabled = info.GetBoolean("flrProportionEnabled");
            // The gain is assigned through the setter, so a gain that reads back as null throws
            // and aborts the load.
            Gain = info.GetValue<CaliGain>("gain");
            bool crosstalkEnabled = info.GetBoolean("crosstalkEnabled");
            if(crosstalkEnabled)
                Crosstalk = info.GetValue<CaliCrosstalk>("crosstalk");
            // The fluorescence-proportion part and the dye name share one try. A failure reading
            // the part also skips the dye name, and either failure leaves its values unset without
            // failing the load.
            try
            {
                if (flrProportionEnabled)
                    FlrProportion = info.GetValue<CaliFlrProportion>("flrProportion");
                PassiveReferenceDyeName = info.GetString("passiveReferenceDyeName");
            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("flrProportionEnabled", FlrProportionEnabled);
            // Optional parts are written only when present, which matches the flag checks in the
            // deserializing constructor.
            if (FlrProportionEnabled)
                info.AddValue("flrProportion", FlrProportion);
            info.AddValue("gain", Gain);
            info.AddValue("crosstalkEnabled", CrosstalkEnabled);
            if(CrosstalkEnabled)
                info.AddValue("crosstalk", Crosstalk);
            info.AddValue("passiveReferenceDyeName", PassiveReferenceDyeName);
        }
        #endregion
    }
}
