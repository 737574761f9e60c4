/*
 * Holds the melt-curve analysis parameters for one detector channel: width, temperature and Tm
 * limits, and peak merging factors. While an Assay is attached, the identity properties read
 * through to it; otherwise they return the backing fields set by setters or by deserialization.
 * DeepClone copies the current identity values into the fields and detaches the Assay.
 * Serialization writes schema 4, and the reading constructor fills in defaults for keys that older
 * schemas lack.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class MeltAssayAnalysisSetting : ICesModel<MeltAssayAnalysisSetting>
	{
		#region 序列化相关

		private const int schema = 4;

		#endregion

		#region 属性定义

		/// <summary>
		/// 详细数据保存在Assay里面，这样做是为了兼容旧版
		/// </summary>
		private string _detectorName;
		public string DetectorName
		{
			get
			{
				// A stored name takes precedence. The Assay's detector name is used only while the
				// field is null.
				if (_detectorName == null && this.Assay != null)
					return this.Assay.Detector.Name;
				else
					return _detectorName;
			}
			set
			{
				_detectorName = value;
			}
		}

		private byte _channelIndex;
		public byte ChannelIndex
		{
			get
			{
				// Unlike DetectorName, an attached Assay always overrides the stored index, so the
				// setter has no visible effect while Assay is non-null.
				if (this.Assay != null)
					return this.Assay.ChannelIndex;
				return _channelIndex;
			}
			set
			{
				_channelIndex = value;
			}
		}

		private string _tubeName;
		public string TubeName
		{
			get
			{
				// Reads through to the Assay whenever one is attached, the same as ChannelIndex
				// and AssayName.
				if (this.Assay != null)
					return this.Assay.TubeName;
				else
					return _tubeName;
			}
			set
			{
				_tubeName = value;
			}
		}

		private string _assayName;
		public string AssayName
		{
			get
			{
				if (this.Assay != null)
					return this.Assay.Name;
				else
					return _assayName;
			}
			set
			{
				_assayName = value;
			}
		}

		/// <summary>
		/// This is the source of the identity values. It stays null after DeepClone or
		/// deserialization, and the stored fields are used then.
		/// </summary>
		public Assay Assay
		{
			get;
			set;
		}

		public bool Used
		{
			get;
			set;
		}

		/// <summary>
		/// 合并Peaks时判断为非连续Peak的温度跨度阈值
		/// </summary>
		public double MinTm
		{
			get;
			set;
		}

		public double MaxWidth
		{
			get;
			set;
		}

		public double MinWidth
		{
			get;
			set;
		}

		public double MinTem
		{
			get;
			set;
		}

		public double MaxTem
		{
			get;
			set;
		}

		#region 未使用MPM算法的设置

		/// <summary>
		/// 用于去除多峰，以两峰为例：如果两峰的阈值间在跨度达到x就舍弃一个，x = Math.Pow ( 2, PeakSpace )
		/// </summary>
		public double PeakSpace
		{
			get;
			set;
		}

		public double PeakCloseFactor
		{
			get;
			set;
		}
		#endregion

		#endregion

		#region 构造函数

		/// <summary>
		/// These defaults differ from those used when reading schema 1 data, which sets PeakSpace
		/// to 1.5 and PeakCloseFactor to 1.
		/// </summary>
		public MeltAssayAnalysisSetting()
		{
			this.Used = false;
			this.MaxWidth = 2;
			this.PeakSpace = 3;
			this.PeakCloseFactor = 0.97;
			this.MinTm = -1;
			this.MinWidth = 1;
			this.MinTem = -1;
			this.MaxTem = -1;
		}

		public MeltAssayAnalysisSetting(Assay assay): this()
		{
			this.Assay = assay;
		}

		#endregion

		#region ICesModel<MeltAssaySetting> 成员

		public bool AreEqual(MeltAssayAnalysisSetting other)
		{
			// Identity is compared through the properties, so the values of an attached Assay take
			// part in the comparison.
			if (this.DetectorName != other.DetectorName || this.ChannelIndex != other.ChannelIndex || Used != other.Used)
				return false;
			if (AssayName != other.AssayName)
				return false;

			// Both branches compare the same seven numeric settings, so Used has an effect only
			// through the check above.
			if (Used)
			{
				if (this.PeakSpace != other.PeakSpace || this.PeakCloseFactor != other.PeakCloseFactor || MinWidth != other.MinWidth || this.MaxWidth != other.MaxWidth || this.MinTm != other.MinTm || MinTem != other.MinTem || MaxTem != other.MaxTem)
					return false;
			}
			else
			{
				if (MinWidth != other.MinWidth||this.MinTm != other.MinTm || this.MaxWidth != other.MaxWidth || this.PeakSpace != other.PeakSpace || this.PeakCloseFactor != other.PeakCloseFactor || MinTem!=other.MinTem || MaxTem!=other.MaxTem)
					return false;
			}
			return true;
		}

		public MeltAssayAnalysisSetting DeepClone()
		{
			var newObj = (MeltAssayAnalysisSetting)this.MemberwiseClone();

			//克隆保证其Setting不变
			newObj._detectorName = this.DetectorName;
			newObj._channelIndex = this.ChannelIndex;
			newObj._assayName = this.AssayName;
			// Detaching the Assay makes the copied field values visible. If the Assay were kept,
			// ChannelIndex, TubeName and AssayName would still follow it.
			newObj.Assay = null;
			newObj._tubeName = this.TubeName;
			return newObj;
		}

		protected MeltAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
		{
			// The schema number is read first. Keys added in later schemas are read only when v is
			// high enough; otherwise defaults are filled in.
			int v = info.GetInt32("schema");

			_detectorName = info.GetString("DetectorName");
			_channelIndex = info.GetByte("ChannelIndex");
			_assayName = info.GetString("AssayName");

			this.Used = info.GetBoolean("Used");
			this.MinTm = info.GetDouble("MinTm");

			MaxWidth = info.GetDouble("MaxWidth");
			MinWidth = info.GetDouble("MinWidth");

			// Schema 1 data has no peak-merging keys, so 1.5 and 1 are used instead.
			if (v > 1)
			{
				this.PeakSpace = info.GetDouble("PeakSpace");
				this.PeakCloseFactor = info.GetDouble("PeakCloseFactor");
			}
			else
			{
				this.PeakSpace = 1.5;
				this.PeakCloseFactor = 1;
			}
			// Below schema 4, the MinTm and MinWidth read above are overwritten with -1 and 1, and
			// MinTem and MaxTem become -1. For example, schema 3 data with MinTm 2.5 loads as
			// MinTm -1.
			if (v > 3)
			{
				MinTem = info.GetDouble("MinTem");
				MaxTem = info.GetDouble("MaxTem");
			    MinTm = info.GetDouble("MinTm");
			    MinWidth= info.GetDouble("MinWidth");
			}
			else
			{
				MinTem = -1;
				MaxTem = -1;
			    MinTm = -1;
			    MinWidth = 1;
			}
		}

		/// <summary>
		/// 添加序列化数据
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the effective values returned by the getters, so an attached Assay's identity
			// is what gets stored. Every key is always written under schema 4.
			info.AddValue("schema", MeltAssayAnalysisSetting.schema);

			info.AddValue("DetectorName", DetectorName);
			info.AddValue("ChannelIndex", ChannelIndex);
			info.AddValue("AssayName", AssayName);
			info.AddValue("Used", Used);
			info.AddValue("MinTm", this.MinTm);
			info.AddValue("MaxWidth", MaxWidth);
			info.AddValue("MinWidth", this.MinWidth);

			info.AddValue("PeakSpace", this.PeakSpace);
			info.AddValue("PeakCloseFactor", this.PeakCloseFactor);
			info.AddValue("MinTem", this.MinTem);
			info.AddValue("MaxTem", this.MaxTem);
		}

		#endregion
	}
}
