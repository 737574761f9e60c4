/*
 * Holds the Rq statistics for one sample and detector pair: delta Ct mean and SD, delta-delta Ct,
 * normalized quantity mean and deviation, and a max/min/avg range. Serialization writes schema 3,
 * and older data leaves the delta Ct and normalized quantity values at 0.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class RqSdResult: ICesModel<RqSdResult>
	{
		#region 序列化相关

		private const int schema = 3;

		#endregion

		/// <summary>
		/// Set only in the constructors, so it keeps identifying the entry for its whole lifetime.
		/// </summary>
		public string SampleId
		{
			get;
			private set;
		}

		public string DetectorName
		{
			get;
			set;
		}

		public double DeltaCtMean
		{
			get;
			set;
		}

		public double DeltaCtSD
		{
			get;
			set;
		}

		public double DeltaDeltaCt
		{
			get;
			set;
		}

		public double NormalizedQuantityMean
		{
			get;
			set;
		}

		public double NormalizedQuantityStdDev
		{
			get;
			set;
		}

		public double Max
		{
			get;
			set;
		}

		public double Min
		{
			get;
			set;
		}

		public double Avg
		{
			get;
			set;
		}

		public bool IsStandardComparison
		{
			get;
			set;
		}

		#region 构造函数

		public RqSdResult(string sampleId, string detectorName)
		{
			SampleId = sampleId;
			DetectorName = detectorName;
			IsStandardComparison = false;
		}

		#endregion

		public bool AreEqual(RqSdResult other)
		{
			// All doubles are compared with exact equality. Results that differ only by rounding
			// are unequal, and a NaN in any field makes an entry unequal even to its own copy.
			if (SampleId != other.SampleId || DetectorName != other.DetectorName || IsStandardComparison != other.IsStandardComparison || Max != other.Max || Min != other.Min || Avg != other.Avg)
				return false;
			if (DeltaCtMean != other.DeltaCtMean || DeltaCtSD != other.DeltaCtSD || DeltaDeltaCt != other.DeltaDeltaCt)
				return false;
			if (NormalizedQuantityMean != other.NormalizedQuantityMean || NormalizedQuantityStdDev != other.NormalizedQuantityStdDev)
				return false;
			return true;
		}

		public RqSdResult DeepClone()
		{
			// A member-wise copy is enough because the members are doubles, a bool and strings.
			return (RqSdResult)MemberwiseClone();
		}

		protected RqSdResult(SerializationInfo info, StreamingContext context)
		{
			int v = info.GetInt32 ( "schema" );

			SampleId = info.GetString ( "SampleId" );
			DetectorName = info.GetString ( "DetectorName" );
			Max = info.GetDouble ( "Max" );
			Min = info.GetDouble ( "Min" );
			Avg = info.GetDouble ( "Avg" );
			IsStandardComparison = info.GetBoolean ( "IsStandardComparison" );
			// The five delta Ct and quantity values exist only from schema 3 on, and earlier data
			// leaves them at 0.
			if (v > 2) {
				DeltaCtMean = info.GetDouble ( "DeltaCtMean" );
				DeltaCtSD = info.GetDouble("DeltaCtSD");
				DeltaDeltaCt = info.GetDouble ( "DeltaDeltaCt" );
				NormalizedQuantityMean = info.GetDouble("NormalizedQuantityMean");
				NormalizedQuantityStdDev = info.GetDouble("NormalizedQuantityStdDev");
			}
		}

		public virtual void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			info.AddValue ( "schema", RqSdResult.schema );

			info.AddValue ( "SampleId", SampleId );
			info.AddValue ( "DetectorName", DetectorName );
			info.AddValue ( "Max", Max );
			info.AddValue ( "Min", Min );
			info.AddValue ( "Avg", Avg );
			info.AddValue ( "IsStandardComparison", IsStandardComparison );
			info.AddValue("DeltaCtMean", DeltaCtMean);
			info.AddValue("DeltaCtSD", DeltaCtSD);
			info.AddValue("DeltaDeltaCt", DeltaDeltaCt);
			info.AddValue("NormalizedQuantityMean", NormalizedQuantityMean);
			info.AddValue("NormalizedQuantityStdDev", NormalizedQuantityStdDev);
		}

		/// <summary>
		/// 是否有Rq分析结果
		/// </summary>
		/// <returns></returns>
		public bool HasRqResult()
		{
			// Avg, Min and Max all exactly 0 counts as no result, which is also the state of a
			// freshly constructed entry. Any nonzero value among them counts as a result.
			if (Avg == 0 && Min == 0 && Max == 0)
				return false;
			return true;
		}
	}
}
