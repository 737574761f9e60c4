/*
 * Holds one melt-curve peak as a temperature and derivative pair, with exact value equality,
 * copying and named-key serialization.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltPeakInfo : ICesModel<MeltPeakInfo>, ISerializable
	{
		private const int schema = 1;

		public double Temp
		{
			get;
			set;
		}

		public double Derivative
		{
			get;
			set;
		}

		public MeltPeakInfo()
		{
		}

		/// <summary>
		/// Uses exact floating-point equality, so values that differ only by rounding compare as
		/// different.
		/// </summary>
		public bool AreEqual(MeltPeakInfo other)
		{
			if (Derivative != other.Derivative || Temp != other.Temp)
			{
				return false;
			}
			return true;
		}

		public MeltPeakInfo DeepClone()
		{
			return new MeltPeakInfo
			{
				Temp = Temp,
				Derivative = Derivative
			};
		}

		protected MeltPeakInfo(SerializationInfo info, StreamingContext context)
		{
			Temp = info.GetDouble("temp");
			Derivative = info.GetDouble("derivative");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("temp", Temp);
			info.AddValue("derivative", Derivative);
		}
	}
}
