/*
 * Holds a negative-judgement rule: an optional reference concentration, an optional reference Ct,
 * a printable reference text and an integer judgement. It compares, copies and serializes them.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class NegativeJudgementSetting : ICesModel<NegativeJudgementSetting>, ISerializable
	{
		private const int schema = 2;

		public double? ReferenceConcentration
		{
			get;
			set;
		}

		public double? ReferenceCt
		{
			get;
			set;
		}

		public string PrintReferenceValue
		{
			get;
			set;
		}

		public int Judgement
		{
			get;
			set;
		}

		public NegativeJudgementSetting()
		{
		}

		public NegativeJudgementSetting(double? referenceConcentration, double? referenceCt, int judgement)
		{
			ReferenceConcentration = referenceConcentration;
			ReferenceCt = referenceCt;
			Judgement = judgement;
		}

		/// <summary>
		/// All four values must match. The nullable doubles compare equal when both are null, and a
		/// value never equals null.
		/// </summary>
		public bool AreEqual(NegativeJudgementSetting other)
		{
			if (ReferenceConcentration == other.ReferenceConcentration && ReferenceCt == other.ReferenceCt && PrintReferenceValue == other.PrintReferenceValue)
			{
				return Judgement == other.Judgement;
			}
			return false;
		}

		/// <summary>
		/// A shallow copy is enough because every member is a value type, a nullable or an
		/// immutable string.
		/// </summary>
		public NegativeJudgementSetting DeepClone()
		{
			return (NegativeJudgementSetting)MemberwiseClone();
		}

		/// <summary>
		/// printReferenceValue may be missing from stored data, in which case PrintReferenceValue
		/// stays null.
		/// </summary>
		protected NegativeJudgementSetting(SerializationInfo info, StreamingContext context)
		{
			ReferenceConcentration = info.GetValue<double?>("referenceConcentration");
			ReferenceCt = info.GetValue<double?>("referenceCt");
			Judgement = info.GetByte("judgement");
			try
			{
				PrintReferenceValue = info.GetValue<string>("printReferenceValue");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Judgement is written as a byte, so it round-trips unchanged only for values from 0 to
		/// 255.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("referenceConcentration", ReferenceConcentration);
			info.AddValue("referenceCt", ReferenceCt);
			info.AddValue("judgement", (byte)Judgement);
			info.AddValue("printReferenceValue", PrintReferenceValue);
		}
	}
}
