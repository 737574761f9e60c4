using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 孔荧光基线设置。
    /// </summary>
    [Serializable()]
    public class WellBaselineSetting : System.Runtime.Serialization.ISerializable, ICesModel<WellBaselineSetting>
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WellBaselineSetting"/> class.
        /// </summary>
        public WellBaselineSetting()
        {
            // By default the well follows its detector's setting. The manual baseline range is 3
            // to 15.
            this.UseDetectorSetting = true;
            this.AutomaticBaseline = false;
            this.BaselineStart = 3;
            this.BaselineEnd = 15;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets孔索引。
        /// </summary>
        /// <value>孔索引。</value>
        public int WellIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use detector baseline].
        /// </summary>
        /// <value><c>true</c> if [use detector baseline]; otherwise, <c>false</c>.</value>
        public bool UseDetectorSetting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic baseline].
        /// </summary>
        /// <value><c>true</c> if [automatic baseline]; otherwise, <c>false</c>.</value>
        public bool AutomaticBaseline { get; set; }

        /// <summary>
        /// Gets or sets the baseline start.
        /// </summary>
        /// <value>The baseline start.</value>
        public int BaselineStart { get; set; }

        /// <summary>
        /// Gets or sets the baseline end.
        /// </summary>
        /// <value>The baseline end.</value>
        public int BaselineEnd { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// The argument must not be null. Every field takes part, including WellIndex.
        /// </summary>
        public bool AreEqual(WellBaselineSetting other)
        {
            if (this.WellIndex != other.WellIndex
                || this.UseDetectorSetting != other.UseDetectorSetting) return false;
            else if (this.AutomaticBaseline != other.AutomaticBaseline) return false;
            else if (this.BaselineStart != other.BaselineStart || this.BaselineEnd != other.BaselineEnd) return false;
            else return true;
        }

        public WellBaselineSetting DeepClone()
        {
            // A shallow copy is enough because every field is a value type.
            return (WellBaselineSetting)MemberwiseClone();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="WellBaselineSetting"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected WellBaselineSetting(SerializationInfo info, StreamingContext context)
        {
            // Only schema 1 exists so far. A later schema must gate any new field on this value.
            int schema = info.GetInt32("schema");

            // The integers are stored as Int16. The writer's cast wraps values beyond the short
            // range, so 40000 comes back as -25536.
            this.WellIndex = info.GetInt16("WellIndex");
            this.UseDetectorSetting = info.GetBoolean("UseDetectorSetting");
            this.AutomaticBaseline = info.GetBoolean("AutomaticBaseline");
            this.BaselineStart = info.GetInt16("BaselineStart");
            this.BaselineEnd = info.GetInt16("BaselineEnd");
        }

        /// <summary>
        /// Raise this when adding a field, and keep the reader able to load every earlier schema.
        /// </summary>
        const int schema = 1;
        /// <summary>
        /// Sets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", (short)this.WellIndex);
            info.AddValue("UseDetectorSetting", this.UseDetectorSetting);
            info.AddValue("AutomaticBaseline", this.AutomaticBaseline);
            info.AddValue("BaselineStart", (short)this.BaselineStart);
            info.AddValue("BaselineEnd", (short)this.BaselineEnd);
        }

        /// <summary>
        /// Produces a comma-separated list of name=value pairs with no trailing comma.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            buffer.AppendFormat("WellIndex={0},", WellIndex);
            buffer.AppendFormat("UseDetectorSetting={0},", UseDetectorSetting);
            buffer.AppendFormat("AutomaticBaseline={0},", AutomaticBaseline);
            buffer.AppendFormat("BaselineStart={0},", BaselineStart);
            buffer.AppendFormat("BaselineEnd={0}", BaselineEnd);

            return buffer.ToString();
        }
        #endregion
    }
}
