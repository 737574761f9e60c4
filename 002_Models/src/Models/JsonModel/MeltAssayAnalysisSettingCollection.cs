/*
 * A serializable list of per-assay melt settings that adds a lookup for the setting that belongs
 * to a given assay. Cloning and equality are delegated to the CesCollection base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltAssayAnalysisSettingCollection : CesCollection<MeltAssayAnalysisSetting>, ICesModel<MeltAssayAnalysisSettingCollection>, ISerializable
	{
		public MeltAssayAnalysisSettingCollection()
		{
		}

		protected MeltAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
		{
			info.ReadList("assaySettings", this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddList("assaySettings", this);
		}

		public MeltAssayAnalysisSettingCollection DeepClone()
		{
			MeltAssayAnalysisSettingCollection meltAssayAnalysisSettingCollection = new MeltAssayAnalysisSettingCollection();
			InternalClone(meltAssayAnalysisSettingCollection);
			return meltAssayAnalysisSettingCollection;
		}

		public bool AreEqual(MeltAssayAnalysisSettingCollection other)
		{
			return InternalEquals(other, null);
		}

		/// <summary>
		/// Matches on detector name, channel and tube name. Returns null when nothing matches. For
		/// Snp experiments several assays can share those keys, so the candidates are narrowed by
		/// assay name, giving the first hit or null. For any other experiment type, more than one
		/// candidate throws, and exactly one is returned.
		/// </summary>
		public MeltAssayAnalysisSetting Find(Assay assay, ExperimentType experimentType)
		{
			var list = this.Where((MeltAssayAnalysisSetting x) => x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex && x.TubeName == assay.TubeName).ToList();
			if (list.Count == 0)
			{
				return null;
			}
			if (experimentType == ExperimentType.Snp)
			{
				return (from x in list
					where x.AssayName == assay.Name
					select x).FirstOrDefault();
			}
			if (list.Count > 1)
			{
				throw new Exception("Found MeltAssayAnalysisSetting with same detector and channel.");
			}
			return list.First();
		}
	}
}
