/*
 * Groups the per-detector SNP analysis settings into one collection. The collection is created in
 * the constructor and is compared, cloned and serialized as a whole.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class SnpAnalysisSetting : ICesModel<SnpAnalysisSetting>
	{
		#region 序列化相关

		private const int schema = 1;

		#endregion

		public SnpDetectorAnalysisSettingCollection DetectorSettings { get; private set; }
		
		public SnpDetectorAnalysisSetting FindSetting(string detectorName)
		{
			// First throws InvalidOperationException when no setting has this name, so callers
			// must ask only for detectors that exist. If there are duplicates, the first one wins.
			return DetectorSettings.Where(x => x.DetectorName == detectorName).First();
		}

		public SnpAnalysisSetting()
		{
			DetectorSettings = new SnpDetectorAnalysisSettingCollection();
		}

		public bool AreEqual(SnpAnalysisSetting other)
		{
			if (!DetectorSettings.AreEqual(other.DetectorSettings))
				return false;
			
			return true;
		}

		public SnpAnalysisSetting DeepClone()
		{
			var setting = new SnpAnalysisSetting();

			setting.DetectorSettings = this.DetectorSettings.DeepClone();

			return setting;
		}

		protected SnpAnalysisSetting(SerializationInfo info, StreamingContext context)
		{
			int v = info.GetInt32 ( "schema" );

			// The collection is restored from the stream instead of being created, because the
			// public constructor does not run here.
			DetectorSettings = info.GetValue <SnpDetectorAnalysisSettingCollection > ( "DetectorSettings" );
						
		}

		public virtual void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			info.AddValue ( "schema", SnpAnalysisSetting.schema );

			info.AddValue ( "DetectorSettings", DetectorSettings );
		}
	}
}
