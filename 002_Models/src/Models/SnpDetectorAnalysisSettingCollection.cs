/*
 * A serializable collection of SnpDetectorAnalysisSetting items that adds only construction, deep
 * cloning and equality, each passed on to the CesCollection base.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class SnpDetectorAnalysisSettingCollection: CesCollection<SnpDetectorAnalysisSetting>, ICesModel<SnpDetectorAnalysisSettingCollection>
	{
		#region 构造函数

		public SnpDetectorAnalysisSettingCollection()
		{
		}

		protected SnpDetectorAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
			:base(info,context)
		{
		}

		#endregion

		public SnpDetectorAnalysisSettingCollection DeepClone()
		{
			// A fresh instance is filled by the base InternalClone.
			var newObj = new SnpDetectorAnalysisSettingCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(SnpDetectorAnalysisSettingCollection other)
		{
			return InternalEquals(other, null);
		}

	}
}
