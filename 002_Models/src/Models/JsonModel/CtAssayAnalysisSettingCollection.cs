/*
 * Collection of per-assay Ct analysis settings. It is stored under "assaySettings", compared
 * position by position with InternalEquals, and deep-cloned item by item.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CtAssayAnalysisSettingCollection : CesCollection<CtAssayAnalysisSetting>, ICesModel<CtAssayAnalysisSettingCollection>
    {
        public CtAssayAnalysisSettingCollection() { }

        #region 序列化

        protected CtAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
        {
            // The key must match the one GetObjectData writes.
            info.ReadList("assaySettings", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("assaySettings", this);
        }
        #endregion

        public CtAssayAnalysisSettingCollection DeepClone()
        {
            var results = new CtAssayAnalysisSettingCollection();
            InternalClone(results);
            return results;
        }

        /// <summary>
        /// Order matters: the same settings in a different order are not equal.
        /// </summary>
        public bool AreEqual(CtAssayAnalysisSettingCollection other)
        {
            return InternalEquals(other);
        }
    }
}
