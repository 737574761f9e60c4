/*
 * Holds the melt-analysis options for a run: a multi-peak flag, a chosen stage index, a derivative
 * method key and a per-assay settings collection. It compares, deep-copies and serializes them
 * through the ICesModel and ISerializable contracts.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltAnalysisSetting : ICesModel<MeltAnalysisSetting>, ISerializable
	{
		private const int schema = 3;

		public bool MultiPeakEnabled
		{
			get;
			set;
		}

		public short UsedStageIndex
		{
			get;
			set;
		}

		public short DerivativeMethodKey
		{
			get;
			set;
		}

		public MeltAssayAnalysisSettingCollection AssaySettings
		{
			get;
			set;
		}

		/// <summary>
		/// Multi-peak is on by default, and -1 marks the stage index and derivative key as not yet
		/// chosen.
		/// </summary>
		public MeltAnalysisSetting()
		{
			MultiPeakEnabled = true;
			UsedStageIndex = -1;
			DerivativeMethodKey = -1;
		}

		public bool AreEqual(MeltAnalysisSetting other)
		{
			if (MultiPeakEnabled != other.MultiPeakEnabled)
			{
				return false;
			}
			if (UsedStageIndex != other.UsedStageIndex)
			{
				return false;
			}
			if (DerivativeMethodKey != other.DerivativeMethodKey)
			{
				return false;
			}
			if (!CesModelHelper.AreEqual(AssaySettings, other.AssaySettings))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// MemberwiseClone copies the scalar properties. The settings collection is replaced with
		/// its own deep clone so that the copy and the original never share it.
		/// </summary>
		public MeltAnalysisSetting DeepClone()
		{
			MeltAnalysisSetting meltAnalysisSetting = (MeltAnalysisSetting)MemberwiseClone();
			meltAnalysisSetting.AssaySettings = CesModelHelper.DeepClone(AssaySettings);
			return meltAnalysisSetting;
		}

		/// <summary>
		/// Keys are read by name, so read order does not matter. assaySettings and
		/// derivativeMethodKey may be missing from stored data. A missing collection leaves
		/// AssaySettings null, and a missing key falls back to -1, matching the default
		/// constructor.
		/// </summary>
		protected MeltAnalysisSetting(SerializationInfo info, StreamingContext context)
		{
			MultiPeakEnabled = info.GetBoolean("multiPeakEnabled");
			try
			{
				AssaySettings = info.GetValue<MeltAssayAnalysisSettingCollection>("assaySettings");
			}
			catch (Exception)
			{
			}
			try
			{
				DerivativeMethodKey = info.GetInt16("derivativeMethodKey");
			}
			catch (Exception)
			{
				DerivativeMethodKey = -1;
			}
			UsedStageIndex = info.GetInt16("usedStageIndex");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("multiPeakEnabled", MultiPeakEnabled);
			info.AddValue("assaySettings", AssaySettings);
			info.AddValue("usedStageIndex", UsedStageIndex);
			info.AddValue("derivativeMethodKey", DerivativeMethodKey);
		}
	}
}
