/*
 * Represents one sample: a fixed identifier, a bag of named text properties such as the sample
 * name, and a RenderSetting for its colors. Get and Set give column-style access by name. The
 * identifier and color columns are answered from the fixed fields and are read-only, and every
 * other name goes to the property bag.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class Sample : ICesModel<Sample>
    {
        const int schema = 1;

        public StringProperties Properties { get; private set; }

        public string SampleId { get; private set; }
        public string SampleName
        {
            get
            {
                return Properties.Get(KnownColumns.SampleName);
            }
            set
            {
                Properties.Set(KnownColumns.SampleName, value);
            }
        }
        public RenderSetting RenderSetting { get; set; }

        /// <summary>
        /// The Color column comes from the background color via ToColorString, so RenderSetting
        /// must not be null when that name is asked for.
        /// </summary>
        public string Get(string name)
        {
            if (name == KnownColumns.SampleId)
                return SampleId;
            else if (name == KnownColumns.Color)
                return RenderSetting.BackColor.ToColorString();
            else
                return Properties.Get(name);
        }

        /// <summary>
        /// Rejects a null or empty name, and both the identifier and color columns; those change
        /// only through the constructor and RenderSetting.
        /// </summary>
        public void Set(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (name == KnownColumns.SampleId)
                throw new ArgumentException(string.Format("'{0}' cannot be seted.", name));
            if (name == KnownColumns.Color)
                throw new ArgumentException(string.Format("'{0}' cannot be seted.", name));
            Properties.Set(name, value);
        }

        public Sample(string sampleId)
        {
            SampleId = sampleId;
            Properties = new StringProperties();
            RenderSetting = new RenderSetting();
        }

        /// <summary>
        /// A null other gives false. The render settings are compared through CesModelHelper.
        /// </summary>
        public bool AreEqual(Sample other)
        {
            if (other == null)
                return false;
            return
                SampleId == other.SampleId &&
                Properties.AreEqual(other.Properties) &&
                CesModelHelper.AreEqual<RenderSetting>(RenderSetting, other.RenderSetting, null);
        }

        /// <summary>
        /// A null RenderSetting stays null in the copy; otherwise each part is copied through its
        /// own DeepClone.
        /// </summary>
        public Sample DeepClone()
        {
            return new Sample(SampleId)
            {
                Properties = Properties.DeepClone(),
                RenderSetting = RenderSetting == null ? null : RenderSetting.DeepClone()
            };
        }

        #region ISerializable

        protected Sample(SerializationInfo info, StreamingContext context)
        {
            int _schema = info.GetInt32("schema");

            SampleId = info.GetString("SampleId");
            Properties = info.GetValue<StringProperties>("Properties");
            RenderSetting = info.GetValue<RenderSetting>("RenderSetting");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("SampleId", SampleId);
            info.AddValue("Properties", Properties);
            info.AddValue("RenderSetting", RenderSetting);
        }
        #endregion ISerializable
    }
}
