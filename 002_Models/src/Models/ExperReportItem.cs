/*
 * Models report entries that tie a sample, a detector and a well position to per-channel AQ assay
 * results and free-form string properties, and the collections that hold them. ExperReportItem
 * creates its two child collections lazily and compares and clones them through CesModelHelper. It
 * serializes with a schema number, so older data without WellIndex still loads.
 * ExperReportItemCollection and AqReportAssayCollection add lookups over their items and build
 * DeepClone and AreEqual on the CesCollection base helpers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 描述反应板关联的检测结果，包括关联的基因论文内的研究和实验的信息；或者AQ结果的信息
    /// </summary>
    [Serializable]
    public class ExperReportItem : ICesModel<ExperReportItem>, ISerializable
    {
        private AqReportAssayCollection _aqAssays;
        private StringProperties _properties;

        public string SampleId { get; set; }
        public string DetectorName { get; set; }

        /// <summary>
        /// Schema 2 added WellIndex, and the deserializing constructor reads it only when the
        /// stored schema is above 1.
        /// </summary>
        private const int schema = 2;

        public short WellIndex { get; set; }
        public bool? IsPrinted { get; set; }

        /// <summary>
        /// The backing field stays null until first read, so items that never touch AQ data carry
        /// no collection.
        /// </summary>
        public AqReportAssayCollection AqAssays { get { if (this._aqAssays == null) this._aqAssays = new AqReportAssayCollection(); return this._aqAssays; } }
        public StringProperties Properties { get { if (this._properties == null) this._properties = new StringProperties(); return this._properties; } }

        public ExperReportItem()
        {
        }

        public bool AreEqual(ExperReportItem other)
        {
            // Compares the backing fields rather than the properties, so an equality check never
            // creates the lazy collections as a side effect.
            return this.SampleId == other.SampleId && this.DetectorName == other.DetectorName && this.WellIndex == other.WellIndex
                && this.IsPrinted == other.IsPrinted && CesModelHelper.AreEqual(this._properties, other._properties)
                 && CesModelHelper.AreEqual(this._aqAssays, other._aqAssays);
        }

        public ExperReportItem DeepClone()
        {
            // MemberwiseClone copies the strings, WellIndex and IsPrinted. The two collection
            // fields are then replaced with deep copies, so the clone shares no child collection
            // with the source.
            var clonedObject = (ExperReportItem)this.MemberwiseClone();
            clonedObject._properties = CesModelHelper.DeepClone(this._properties);
            clonedObject._aqAssays = CesModelHelper.DeepClone(this._aqAssays); 
            return clonedObject;
        }

        #region Serialization

        protected ExperReportItem(SerializationInfo info, StreamingContext context)
        {
            var schemaInfo = info.GetInt32("schema");
            this.SampleId = info.GetString("SampleId");
            this.DetectorName = info.GetString("DetectorName");
            this.IsPrinted = info.GetValue<bool?>("IsPrinted");
            this._properties = info.GetValue<StringProperties>("Properties");
            this._aqAssays = info.GetValue<AqReportAssayCollection>("AqAssays");
            // Data written under schema 1 has no WellIndex entry, so WellIndex keeps its default
            // of 0. That is also the default wellIndex of ExperReportItemCollection.Find.
            if (schemaInfo > 1)
                this.WellIndex = info.GetInt16("WellIndex");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("SampleId", this.SampleId);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("IsPrinted", this.IsPrinted);
            // Writes the backing fields, which are null if never accessed. The lazy getters create
            // an empty collection for any field that is still null.
            info.AddValue("AqAssays", this._aqAssays);
            info.AddValue("Properties", this._properties);
            info.AddValue("WellIndex", WellIndex);
        }
        #endregion
    }

    [Serializable]
    public class ExperReportItemCollection : CesCollection<ExperReportItem>, ICesModel<ExperReportItemCollection>, ISerializable
    {
        public ExperReportItemCollection()
        {
        }

        /// <summary>
        /// Returns the first item that matches all three keys, or null when none does. Example:
        /// Find("S1", "D1") matches only items whose WellIndex is 0.
        /// </summary>
        public ExperReportItem Find(string sampleId,string detectorName,int wellIndex=0)
        {
            return this.Where(x => x.SampleId == sampleId && x.DetectorName == detectorName && x.WellIndex==wellIndex).FirstOrDefault();
        }

        #region Serialization

        protected ExperReportItemCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Serialization

        #region ICesModel<ExperReportItemCollection> Members

        public ExperReportItemCollection DeepClone()
        {
            var clonedObject = new ExperReportItemCollection();
            this.InternalClone(clonedObject);
            return clonedObject;
        }

        public bool AreEqual(ExperReportItemCollection other)
        {
            return this.InternalEquals(other, null);
        }

        #endregion ICesModel<ExperReportItemCollection> Members
    }

    [Serializable]
    public class AqReportAssayCollection : CesCollection<AqReportAssayItem>, ICesModel<AqReportAssayCollection>, ISerializable
    {
        public AqReportAssayCollection()
        {
        }

        /// <summary>
        /// Returns the first assay with the given channel index, or null; later items with the same
        /// index are never returned.
        /// </summary>
        public AqReportAssayItem Find(int channelIndex)
        {
            return this.Where(x => x.ChannelIndex == channelIndex).FirstOrDefault();
        }

        #region Serialization

        protected AqReportAssayCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Serialization

        #region ICesModel<AqReportAssayCollection> Members

        public AqReportAssayCollection DeepClone()
        {
            var clonedObject = new AqReportAssayCollection();
            this.InternalClone(clonedObject);
            return clonedObject;
        }

        public bool AreEqual(AqReportAssayCollection other)
        {
            return this.InternalEquals(other, null);
        }

        #endregion ICesModel<AqReportAssayCollection> Members
    }
}
