/*
 * Holds the Rq analysis options: algorithm, reference sample, endogenous control detectors,
 * confidence level and number of standard deviations. The serialization constructor reads schema 3
 * and older data, leaving fields added later at their type defaults. IsEndogenousControl checks a
 * detector name against the control list.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class RqAnalysisSetting: ICesModel<RqAnalysisSetting>
	{
		#region 序列化相关

		private const int schema = 3;

		#endregion

		#region 属性定义

		public RqAnalysisAlgorithm Algorithm
		{
			get;
			set;
		}

		public string ReferenceSampleId
		{
			get;
			set;
		}

		public string[] EndogenousControlDetectors
		{
			get;
			set;
		}

		/// <summary>
		/// 计算CI的置信水平
		/// </summary>
		public double ConfidenceLevel
		{
			get;
			set;
		}

		/// <summary>
		/// 标准偏差数
		/// </summary>
		public byte StandardDeviations
		{
			get;
			set;
		}
		#endregion

		#region 构造函数

		public RqAnalysisSetting()
		{
			// ConfidenceLevel keeps its default of 0 here.
			Algorithm = RqAnalysisAlgorithm.DeltaDeltaCt;
			StandardDeviations = 1;
		}

		#endregion

		public bool AreEqual(RqAnalysisSetting other)
		{
			if (Algorithm != other.Algorithm)
				return false;
			if (ReferenceSampleId != other.ReferenceSampleId)
				return false;
			// The detector arrays are compared with ArrayHelper rather than by reference.
			if (!ArrayHelper.AreEqual(this.EndogenousControlDetectors, other.EndogenousControlDetectors))
				return false;
			if (ConfidenceLevel != other.ConfidenceLevel || StandardDeviations != other.StandardDeviations)
				return false;
			return true;
		}

		public RqAnalysisSetting DeepClone()
		{
			var newObj = new RqAnalysisSetting();
			newObj.Algorithm = this.Algorithm;
			newObj.ReferenceSampleId = ReferenceSampleId;
			newObj.EndogenousControlDetectors = ArrayHelper.DeepClone(EndogenousControlDetectors);
			newObj.ConfidenceLevel = this.ConfidenceLevel;
			newObj.StandardDeviations = this.StandardDeviations;
			return newObj;
		}

		protected RqAnalysisSetting(SerializationInfo info, StreamingContext context)
		{
			int v = info.GetInt32 ( "schema" );

			// Algorithm is stored as a byte and cast back to the enum, matching the write in
			// GetObjectData.
			this.Algorithm = (RqAnalysisAlgorithm)info.GetByte ( "Algorithm" );
			// Schema 1 data has no reference sample or control detectors, so both stay null.
			if (v > 1)
			{
				this.ReferenceSampleId = info.GetString("ReferenceSampleId");
				this.EndogenousControlDetectors = info.GetValue < string[] > ( "EndogenousControlDetectors" );
			}
			// Before schema 3, ConfidenceLevel and StandardDeviations stay 0. This is not the
			// StandardDeviations default of 1, because the public constructor is not run here.
			if (v > 2)
			{
				this.ConfidenceLevel = info.GetDouble("ConfidenceLevel");
				this.StandardDeviations = info.GetByte("StandardDeviations");
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue ( "schema", RqAnalysisSetting.schema );

			info.AddValue ( "Algorithm", (byte)this.Algorithm );
			info.AddValue ( "ReferenceSampleId", this.ReferenceSampleId );
			info.AddValue ( "EndogenousControlDetectors", this.EndogenousControlDetectors );
			info.AddValue ( "ConfidenceLevel", this.ConfidenceLevel );
			info.AddValue ( "StandardDeviations", this.StandardDeviations );

		}

		public bool IsEndogenousControl(string detectorName)
		{
			// Returns false when no control list is set. Otherwise it needs an exact,
			// case-sensitive match on the detector name.
			if (EndogenousControlDetectors != null && EndogenousControlDetectors.Contains(detectorName))
				return true;
			return false;
		}
	}
}
