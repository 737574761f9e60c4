/*
 * A collection of report rows that can look up a row by sample, detector and well, with
 * serialization handled entirely by the base collection.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class ExperReportItemCollection : CesCollection<ExperReportItem>, ICesModel<ExperReportItemCollection>
    {
        public ExperReportItemCollection()
        {
        }

        /// <summary>
        /// 根据样本名称和荧光探针名称和孔位查找
        /// </summary>
        /// <param name="sampleId">样本名称</param>
        /// <param name="detectorName">荧光探针名称</param>
        /// <param name="wellIndex">孔位(默认为0)</param>
        public ExperReportItem Find(string sampleId, string detectorName, int wellIndex = 0)
        {
            // Returns the first row matching all three values exactly, or null. The int well index
            // is compared to the short WellIndex, and the default of 0 matches rows at well 0.
            return
                this.Where(x => x.SampleId == sampleId && x.DetectorName == detectorName && x.WellIndex == wellIndex)
                    .FirstOrDefault();
        }

        /// <summary>
        /// No key of its own is used here. Reading goes through the base constructor, and writing
        /// uses the base GetObjectData because this class does not override it.
        /// </summary>
        protected ExperReportItemCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region ICesModel<ExperReportItemCollection> Members

        public ExperReportItemCollection DeepClone()
        {
            var clone = new ExperReportItemCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(ExperReportItemCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
    }
}
