/*
 * Collection of per-assay HRM settings built on CesCollection. Cloning and equality go to the base
 * class's internal helpers, and a lookup matches a setting to an assay by its identity values.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class HRMAssayAnalysisSettingCollection : CesCollection<HRMAssayAnalysisSetting>, ICesModel<HRMAssayAnalysisSettingCollection>, ISerializable
    {
        public HRMAssayAnalysisSettingCollection()
        {
        }

        protected HRMAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public HRMAssayAnalysisSettingCollection DeepClone()
        {
            HRMAssayAnalysisSettingCollection newInstance = new HRMAssayAnalysisSettingCollection();
            InternalClone(newInstance);
            return newInstance;
        }

        public bool AreEqual(HRMAssayAnalysisSettingCollection other)
        {
            return InternalEquals(other, null);
        }

        public HRMAssayAnalysisSetting Find(Assay assay)
        {
            // Matches detector name, channel index and assay name together, through each setting's
            // getters, and returns the first hit or null. For a non-empty collection, a null assay
            // or a null Detector throws NullReferenceException.
            return this.FirstOrDefault(x => x.DetectorName == assay.Detector.Name &&
                x.ChannelIndex == assay.ChannelIndex && x.AssayName == assay.Name);
        }
    }
}
