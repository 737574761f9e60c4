/*
 * Holds the melt outcome for one well and channel. This covers the temperature range, the
 * per-point intensity and derivative curves, and the detected peaks with a count of valid ones.
 * Peak entries and arrays are compared element by element and cloned deeply.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltWcResult : ICesModel<MeltWcResult>, ISerializable
	{
		private const int schema = 3;

		/// <summary>
		/// Settable only here, through the constructor or deserialization, so the well a result
		/// belongs to stays fixed.
		/// </summary>
		public short WellIndex
		{
			get;
			private set;
		}

		public byte ChannelIndex
		{
			get;
			set;
		}

		public double StartTemp
		{
			get;
			set;
		}

		public double EndTemp
		{
			get;
			set;
		}

		public MeltPeakInfo[] Peaks
		{
			get;
			set;
		}

		public byte ValidPeakCount
		{
			get;
			set;
		}

		public double[] Intensities
		{
			get;
			set;
		}

		public double[] Derivatives
		{
			get;
			set;
		}

		public MeltWcResult(byte channelIndex, short wellIndex)
		{
			ChannelIndex = channelIndex;
			WellIndex = wellIndex;
		}

		/// <summary>
		/// Peak arrays are compared by length first, with null counting as zero. They are then
		/// compared pairwise, which stays in bounds because the lengths already match. A null array
		/// and an empty array therefore compare equal.
		/// </summary>
		public bool AreEqual(MeltWcResult other)
		{
			if (WellIndex != other.WellIndex || ChannelIndex != other.ChannelIndex || ValidPeakCount != other.ValidPeakCount || StartTemp != other.StartTemp || EndTemp != other.EndTemp)
			{
				return false;
			}
			if (!ArrayHelper.AreEqual(Intensities, other.Intensities) || !ArrayHelper.AreEqual(Derivatives, other.Derivatives))
			{
				return false;
			}
			if ((Peaks?.Length ?? 0) != (other.Peaks?.Length ?? 0))
			{
				return false;
			}
			if (Peaks != null)
			{
				for (int i = 0; i < Peaks.Length; i++)
				{
					if (!CesModelHelper.AreEqual(Peaks[i], other.Peaks[i]))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// MemberwiseClone copies the scalars, then each peak and both curve arrays are replaced
		/// with copies so the clone shares no arrays with the original.
		/// </summary>
		public MeltWcResult DeepClone()
		{
			MeltWcResult meltWcResult = (MeltWcResult)MemberwiseClone();
			if (Peaks != null)
			{
				meltWcResult.Peaks = (from x in Peaks
					select x.DeepClone()).ToArray();
			}
			meltWcResult.Intensities = ArrayHelper.DeepClone(Intensities);
			meltWcResult.Derivatives = ArrayHelper.DeepClone(Derivatives);
			return meltWcResult;
		}

		protected MeltWcResult(SerializationInfo info, StreamingContext context)
		{
			WellIndex = info.GetInt16("wellIndex");
			ChannelIndex = info.GetByte("channelIndex");
			Intensities = info.GetValue<double[]>("intensities");
			Derivatives = info.GetValue<double[]>("derivatives");
			StartTemp = info.GetDouble("startTemp");
			EndTemp = info.GetDouble("endTemp");
			Peaks = info.GetValue<MeltPeakInfo[]>("peaks");
			ValidPeakCount = info.GetByte("validPeakCount");
		}

		/// <summary>
		/// A null Peaks array is written as an empty array, so after a round trip Peaks is empty
		/// rather than null. AreEqual treats those two states as equal.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("wellIndex", WellIndex);
			info.AddValue("channelIndex", ChannelIndex);
			info.AddValue("startTemp", StartTemp);
			info.AddValue("endTemp", EndTemp);
			info.AddValue("peaks", Peaks ?? new MeltPeakInfo[0]);
			info.AddValue("validPeakCount", ValidPeakCount);
			info.AddValue("intensities", Intensities);
			info.AddValue("derivatives", Derivatives);
		}
	}
}
