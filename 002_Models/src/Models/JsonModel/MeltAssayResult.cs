/*
 * Holds the melt result for one detector and channel: a peak threshold plus a lazily created list
 * of per-well results. It compares, deep-copies and serializes these through the shared model
 * contracts.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltAssayResult : ICesModel<MeltAssayResult>, ISerializable
	{
		private MeltWcResultCollection _wcResults;

		private const int schema = 2;

		public string DetectorName
		{
			get;
			set;
		}

		public byte ChannelIndex
		{
			get;
			set;
		}

		/// <summary>
		/// Creates an empty collection on first read, so callers never see null even when nothing
		/// was stored.
		/// </summary>
		public MeltWcResultCollection WcResults
		{
			get
			{
				if (_wcResults == null)
				{
					_wcResults = new MeltWcResultCollection();
				}
				return _wcResults;
			}
		}

		public double PeakThreshold
		{
			get;
			set;
		}

		/// <summary>
		/// -1 marks the peak threshold as not yet set.
		/// </summary>
		public MeltAssayResult(string detectorName, byte channelIndex)
		{
			DetectorName = detectorName;
			ChannelIndex = channelIndex;
			PeakThreshold = -1.0;
		}

		/// <summary>
		/// Compares the backing field rather than WcResults, so the comparison does not create an
		/// empty collection on either side.
		/// </summary>
		public bool AreEqual(MeltAssayResult other)
		{
			if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex || PeakThreshold != other.PeakThreshold)
			{
				return false;
			}
			if (!CesModelHelper.AreEqual(_wcResults, other._wcResults))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies the backing field as it is, so a null collection stays null in the clone rather
		/// than being created.
		/// </summary>
		public MeltAssayResult DeepClone()
		{
			MeltAssayResult meltAssayResult = (MeltAssayResult)MemberwiseClone();
			meltAssayResult._wcResults = CesModelHelper.DeepClone(_wcResults);
			return meltAssayResult;
		}

		protected MeltAssayResult(SerializationInfo info, StreamingContext context)
		{
			DetectorName = info.GetString("detectorName");
			ChannelIndex = info.GetByte("channelIndex");
			_wcResults = info.GetValue<MeltWcResultCollection>("wcResults");
			PeakThreshold = info.GetDouble("peakThreshold");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("detectorName", DetectorName);
			info.AddValue("channelIndex", ChannelIndex);
			info.AddValue("wcResults", _wcResults);
			info.AddValue("peakThreshold", PeakThreshold);
		}
	}
}
