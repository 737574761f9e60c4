/*
 * A collection of ImportedStdCurveUsedAssay entries that can be looked up by detector name and
 * channel index. Cloning and equality are passed on to the CesCollection base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class ImportedStdCurveUsedAssayCollection : CesCollection<ImportedStdCurveUsedAssay>, ICesModel<ImportedStdCurveUsedAssayCollection>
	{
		/// <summary>
		/// Returns the first entry that matches both keys, or null if none does. Any later
		/// duplicate is never returned.
		/// </summary>
		public ImportedStdCurveUsedAssay Find(string detectorName, int channelIndex)
		{
			return this.FirstOrDefault(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
		}

		public ImportedStdCurveUsedAssay Find(Assay assay)
		{
			// Uses the same match as above, taking the keys from assay.Detector.Name and
			// assay.ChannelIndex. A null assay or Detector throws as soon as an entry is compared.
			return this.FirstOrDefault(x => x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex);
		}

		#region 构造函数

		public ImportedStdCurveUsedAssayCollection()
		{
		}

		protected ImportedStdCurveUsedAssayCollection(SerializationInfo info, StreamingContext context)
			:base(info,context)
		{
		}

		#endregion

		public ImportedStdCurveUsedAssayCollection DeepClone()
		{
			var newObj = new ImportedStdCurveUsedAssayCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(ImportedStdCurveUsedAssayCollection other)
		{
			return InternalEquals(other, null);
		}
	}
}
