/*
 * Holds a list of per-detector SNP settings. It serializes the whole list under the key
 * detectorSettings and delegates cloning and comparison to the CesCollection base helpers.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class SnpDetectorAnalysisSettingCollection : CesCollection<SnpDetectorAnalysisSetting>, ICesModel<SnpDetectorAnalysisSettingCollection>
    {
        public SnpDetectorAnalysisSettingCollection()
        {
        }

        #region ISerializable 成员

        protected SnpDetectorAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("detectorSettings", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("detectorSettings", this);
        }

        #endregion

        #region ICesModel<SnpDetectorAnalysisSettingCollection> 成员

        /// <summary>
        /// Builds an empty collection and lets InternalClone fill it from this one.
        /// </summary>
        public SnpDetectorAnalysisSettingCollection DeepClone()
        {
            SnpDetectorAnalysisSettingCollection clone = new SnpDetectorAnalysisSettingCollection();

            this.InternalClone(clone);

            return clone;
        }

        public bool AreEqual(SnpDetectorAnalysisSettingCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion
    }
}
