/*
 * Groups the SNP analysis settings of all detectors into one collection, which can be searched by
 * detector name. Comparison, cloning and serialization all defer to that collection.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class SnpAnalysisSetting : ICesModel<SnpAnalysisSetting>, ISerializable
    {
        private const int schema = 1;       
        
        public SnpDetectorAnalysisSettingCollection DetectorSettings { get;private set; }

        public SnpDetectorAnalysisSetting FindSetting(string detectorName)
        {
            // First throws InvalidOperationException when no setting has this detector name. When
            // several settings share the name, the earliest one is returned.
            return this.DetectorSettings.Where(x => x.DetectorName == detectorName).First();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="SnpAnalysisSetting"/> class.
        /// </summary>
        public SnpAnalysisSetting()
        {
            this.DetectorSettings = new SnpDetectorAnalysisSettingCollection();
        }

        #region ICesModel<SnpAnalysisSetting> Members

        public bool AreEqual(SnpAnalysisSetting other)
        {
            if (!this.DetectorSettings.AreEqual(other.DetectorSettings)) return false;
          
            return true;
        }


        public SnpAnalysisSetting DeepClone()
        {
            // The private setter is reachable from this object initializer, so the clone holds its
            // own copy of the collection.
            return new SnpAnalysisSetting
            {
                 DetectorSettings=this.DetectorSettings.DeepClone()
            };
        }
        #endregion

        #region Serialize relative

        protected SnpAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            // The "detectorSettings" key is read with no fallback, so data without it fails to
            // deserialize.
            this.DetectorSettings = info.GetValue<SnpDetectorAnalysisSettingCollection>("detectorSettings");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("detectorSettings", this.DetectorSettings);
        }

        #endregion
    }
}
