/*
 * Describes one sample: a fixed id, an optional name, a bag of named string columns, and a render
 * setting. Column reads and writes go through the bag, but Set refuses the id and color column
 * names. Serialization stores the four parts under their own keys. On reading, the name and the
 * column bag are optional, while the id and the render setting are required.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class Sample : ICesModel<Sample>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// Gets the properties.
        /// </summary>
        public StringProperties Properties { get; private set; }

        /// <summary>
        /// Gets or sets the sample id.
        /// </summary>
        public string SampleId { get; set; }
        public string SampleName { get; set; }

        public RenderSetting RenderSetting { get; set; }

        /// <summary>
        /// Gets the specified sample column.
        /// </summary>
        /// <param name="name">The column name.</param>
        /// <returns>the value of the specified column.</returns>
        public string Get(string name)
        {
            return Properties.Get(name);
        }


        /// <summary>
        /// A null or empty name raises ArgumentNullException. The SampleId and Color column names
        /// raise ArgumentException, so neither can be changed through the column bag.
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

        /// <summary>
        /// Initializes a new instance of the <see cref="Sample"/> class.
        /// </summary>
        /// <param name="sampleId">The sample id.</param>
        public Sample(string sampleId)
        {
            this.SampleId = sampleId;
            // Both are created here so that Get, Set and DeepClone never see a null Properties on
            // a newly constructed sample.
            this.Properties = new StringProperties();
            this.RenderSetting = new RenderSetting();
        }

        #region Serialize relatived

        protected Sample(SerializationInfo info, StreamingContext context)
        {
            SampleId = info.GetString("sampleId");

            try { this.SampleName = info.GetString("sampleName"); }
            catch (Exception) { }

            // An empty bag is assigned first, so that data lacking the "properties" key leaves an
            // empty bag instead of null.
            this.Properties = new StringProperties();
            try { this.Properties = info.GetValue<StringProperties>("properties"); }
            catch (Exception) { }

            this.RenderSetting = info.GetValue<RenderSetting>("renderSetting");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("sampleId", this.SampleId);
            info.AddValue("sampleName", this.SampleName);
            info.AddValue("properties", this.Properties);
            info.AddValue("renderSetting", this.RenderSetting);
        }

        #endregion

        #region ICesModel<Sample> Members

        public bool AreEqual(Sample other)
        {
            if (other == null)
                return false;

            // SampleName is not part of the comparison, so two samples that differ only in name
            // are equal.
            return
                this.SampleId == other.SampleId
                && this.Properties.AreEqual(other.Properties)
                && CesModelHelper.AreEqual<RenderSetting>(this.RenderSetting, other.RenderSetting, null);
        }


        public Sample DeepClone()
        {
            // The constructor's fresh Properties and RenderSetting are replaced by the initializer
            // with clones of this sample's, and a null RenderSetting stays null.
            return new Sample(SampleId)
            {
                SampleName = SampleName,
                Properties = Properties.DeepClone(),
                RenderSetting = RenderSetting==null?null:RenderSetting.DeepClone()
            };
        }
        #endregion

    }
}
