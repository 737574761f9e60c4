/*
 * Stores the melt outcome for one detector channel: a lazily created MeltWcResult collection and a
 * peak threshold. Equality and deep cloning handle the nested collection through CesModelHelper.
 * The serialization pair writes schema 2 and still accepts schema 1 data, which has no threshold.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class MeltAssayResult : ICesModel<MeltAssayResult>
	{
		#region 序列化相关

		private const int schema = 2;

		#endregion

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
		/// Stays null until WcResults is first read. AreEqual, DeepClone and GetObjectData use the
		/// field directly, so a result that was never read is handled as null.
		/// </summary>
		private MeltWcResultCollection _wcResults;

		public MeltWcResultCollection WcResults
		{
			get
			{
				if (_wcResults == null)
					_wcResults = new MeltWcResultCollection();
				return _wcResults;
			}
		}

		public double PeakThreshold
		{
			get;
			set;
		}

		#region 构造函数

		public MeltAssayResult(string detectorName, byte channelIndex)
		{
			DetectorName = detectorName;
			ChannelIndex = channelIndex;
			PeakThreshold = -1;
		}

		#endregion

		#region ICesModel<MeltResult> 成员

		public bool AreEqual(MeltAssayResult other)
		{
			if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex || PeakThreshold != other.PeakThreshold)
				return false;
			if (!CesModelHelper.AreEqual(_wcResults, other._wcResults))
				return false;
			return true;
		}

		public MeltAssayResult DeepClone()
		{
			// MemberwiseClone copies the scalar members. The collection reference is then replaced
			// by CesModelHelper's deep clone, so the copy does not share the original reference.
			var newObj = (MeltAssayResult)MemberwiseClone();
			newObj._wcResults = CesModelHelper.DeepClone(_wcResults);
			return newObj;
		}

		#endregion

		#region 反序列化

		protected MeltAssayResult(SerializationInfo info, StreamingContext context)
		{
			int v = info.GetInt32 ( "schema" );

			DetectorName = info.GetString("DetectorName");
			ChannelIndex = info.GetByte("ChannelIndex");

		    _wcResults = info.GetValue<MeltWcResultCollection>("WcResults");
		    // Schema 1 data has no threshold. This constructor does not run the public one, so
		    // PeakThreshold stays 0 in that case, not -1.
		    if (v > 1)
		        PeakThreshold = info.GetDouble("PeakThreshold");
		}

		/// <summary>
		/// 添加序列化数据
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("schema", MeltAssayResult.schema);

			info.AddValue("DetectorName", DetectorName);
			info.AddValue("ChannelIndex", ChannelIndex);
			// The raw field is written, so a collection that was never created is stored as null.
			info.AddValue("WcResults", _wcResults);
		    info.AddValue("PeakThreshold", PeakThreshold);
		}

		#endregion
	}
}
