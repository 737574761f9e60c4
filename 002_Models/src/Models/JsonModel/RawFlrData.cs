/*
 * Holds one fluorescence read for a stage and cycle: the read temperature, raw and processed
 * intensity tables as jagged arrays, per-entry calibration flags and per-channel temperatures. The
 * tables are stored as rectangular arrays and converted on save and load.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class RawFlrData : ICesModel<RawFlrData>, ISerializable
	{
		private const int schema = 5;

		public byte StageIndex
		{
			get;
			set;
		}

		public int CycleIndex
		{
			get;
			set;
		}

		public double Temp
		{
			get;
			set;
		}

		public double[][] RawIntensities
		{
			get;
			set;
		}

		public double[][] Intensities
		{
			get;
			set;
		}

		public ScanedIntensitiesInfoCollection AllStepIntensities
		{
			get;
			set;
		}

		public bool[] IsCalibrated
		{
			get;
			set;
		}

		public RawFlrData()
		{
		}

		public double[] ChannelTemp
		{
			get;
			set;
		}

		/// <summary>
		/// Indexes ChannelTemp directly, so it throws if the array is null or the index is out of
		/// range.
		/// </summary>
		public double getChannelTemp(int index)
		{
			return ChannelTemp[index];
		}

		/// <summary>
		/// Only stage, cycle, temperature, the calibration flags and Intensities are compared.
		/// RawIntensities and ChannelTemp are left out.
		/// </summary>
		public bool AreEqual(RawFlrData other)
		{
			if (StageIndex != other.StageIndex || CycleIndex != other.CycleIndex || Temp != other.Temp)
			{
				return false;
			}
			if (!ArrayHelper.AreEqual(IsCalibrated, other.IsCalibrated))
			{
				return false;
			}
			if (!ArrayHelper.AreEqual(Intensities, other.Intensities))
			{
				return false;
			}
			return true;
		}

		public RawFlrData DeepClone()
		{
			return new RawFlrData
			{
				StageIndex = StageIndex,
				CycleIndex = CycleIndex,
				Temp = Temp,
				Intensities = Intensities.DeepClone(),
				RawIntensities = RawIntensities.DeepClone(),
				IsCalibrated = IsCalibrated.DeepClone(),
				ChannelTemp = ChannelTemp.DeepClone()
			};
		}

		/// <summary>
		/// The stored double[,] tables are converted back to jagged arrays. isCalibrated may be
		/// missing from stored data, leaving IsCalibrated null, but channelTemp is read without a
		/// fallback.
		/// </summary>
		protected RawFlrData(SerializationInfo info, StreamingContext context)
		{
			StageIndex = info.GetByte("stageIndex");
			CycleIndex = info.GetInt32("cycleIndex");
			Temp = info.GetDouble("temp");
			Intensities = info.GetValue<double[,]>("intensities").Convert2();
			RawIntensities = info.GetValue<double[,]>("rawIntensities").Convert2();
			try
			{
				IsCalibrated = info.GetValue<bool[]>("isCalibrated");
			}
			catch (Exception)
			{
			}
			ChannelTemp = info.GetValue<double[]>("channelTemp");
		}

		/// <summary>
		/// The jagged tables are converted with Convert1 before writing, matching the double[,]
		/// reads in the constructor above.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("stageIndex", StageIndex);
			info.AddValue("cycleIndex", CycleIndex);
			info.AddValue("temp", Temp);
			info.AddValue("intensities", Intensities.Convert1());
			info.AddValue("rawIntensities", RawIntensities.Convert1());
			info.AddValue("isCalibrated", IsCalibrated);
			info.AddValue("channelTemp", ChannelTemp);
		}
	}
}
