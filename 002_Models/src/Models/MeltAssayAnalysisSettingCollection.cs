/*
 * A collection of melt analysis settings with lookup by assay. Cloning and equality are passed on
 * to the CesCollection base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class MeltAssayAnalysisSettingCollection: CesCollection<MeltAssayAnalysisSetting>, ICesModel<MeltAssayAnalysisSettingCollection>
	{
		#region 构造函数

		public MeltAssayAnalysisSettingCollection()
		{
		}

		protected MeltAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
			:base(info,context)
		{
		}

		#endregion

		public MeltAssayAnalysisSettingCollection DeepClone()
		{
			var newObj = new MeltAssayAnalysisSettingCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(MeltAssayAnalysisSettingCollection other)
		{
			return InternalEquals(other, null);
		}

		public MeltAssayAnalysisSetting Find(Assay assay, ExperimentType experimentType)
		{
			// A candidate must match the assay's detector name, channel index and tube name. No
			// match gives null.
			var ret = this.Where ( x => x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex && x.TubeName == assay.TubeName ).ToList ( );
			if ( ret.Count == 0 )
				return null;

			// SNP experiments may hold several settings for one channel. The assay name picks
			// among them and can still give null.
			if ( experimentType == ExperimentType.Snp )
				return ret.FirstOrDefault ( x => x.AssayName == assay.Name ); //精细化用于嵌合分析
			else
			{
				// For any other experiment type, more than one match is treated as an error and
				// throws.
				if ( ret.Count > 1 )
				{
					throw new Exception ( "Found MeltAssayAnalysisSetting with same detector and channel." );
				}
				return ret.First ( );
			}
		}
	}
}
