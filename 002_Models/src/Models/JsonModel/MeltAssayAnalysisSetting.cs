/*
 * Holds the melt peak-detection limits for one assay, such as peak width bounds, peak spacing, a
 * closeness factor and temperature bounds. It can be bound to a live Assay or detached, carrying
 * copies of that assay's identifying names and channel.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltAssayAnalysisSetting : ICesModel<MeltAssayAnalysisSetting>, ISerializable
	{
		private string _detectorName;

		private byte _channelIndex;

		private string _tubeName;

		private string _assayName;

		private const int schema = 4;

		/// <summary>
		/// Unlike the getters below, this one prefers the stored name. It falls back to the bound
		/// assay's detector name only while the stored name is null.
		/// </summary>
		public string DetectorName
		{
			get
			{
				if (_detectorName == null && Assay != null)
				{
					return Assay.Detector.Name;
				}
				return _detectorName;
			}
			set
			{
				_detectorName = value;
			}
		}

		/// <summary>
		/// ChannelIndex, TubeName and AssayName return the bound Assay's values whenever one is
		/// set, ignoring the stored fields. Setting them has no visible effect while an Assay is
		/// attached.
		/// </summary>
		public byte ChannelIndex
		{
			get
			{
				if (Assay != null)
				{
					return Assay.ChannelIndex;
				}
				return _channelIndex;
			}
			set
			{
				_channelIndex = value;
			}
		}

		public string TubeName
		{
			get
			{
				if (Assay != null)
				{
					return Assay.TubeName;
				}
				return _tubeName;
			}
			set
			{
				_tubeName = value;
			}
		}

		public string AssayName
		{
			get
			{
				if (Assay != null)
				{
					return Assay.Name;
				}
				return _assayName;
			}
			set
			{
				_assayName = value;
			}
		}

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

		/// <summary>
		/// -1 marks MinTm, MinTem and MaxTem as unset. The other values are the working defaults,
		/// for example a 2.0 maximum width and a 0.97 closeness factor.
		/// </summary>
		public MeltAssayAnalysisSetting()
		{
			Used = false;
			MaxWidth = 2.0;
			PeakSpace = 3.0;
			PeakCloseFactor = 0.97;
			MinTm = -1.0;
			MinWidth = 1.0;
			MinTem = -1.0;
			MaxTem = -1.0;
		}

		public MeltAssayAnalysisSetting(Assay assay)
			: this()
		{
			Assay = assay;
		}

		/// <summary>
		/// Identity is compared through the getters, so a bound setting and a detached setting
		/// match when they resolve to the same detector, channel and assay names. TubeName is not
		/// part of the comparison.
		/// </summary>
		public bool AreEqual(MeltAssayAnalysisSetting other)
		{
			if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex || Used != other.Used)
			{
				return false;
			}
			if (AssayName != other.AssayName)
			{
				return false;
			}
			if (Used)
			{
				if (PeakSpace != other.PeakSpace || PeakCloseFactor != other.PeakCloseFactor || MinWidth != other.MinWidth || MaxWidth != other.MaxWidth || MinTm != other.MinTm || MinTem != other.MinTem || MaxTem != other.MaxTem)
				{
					return false;
				}
			}
			else
			{
				if (MinWidth != other.MinWidth || MinTm != other.MinTm || MaxWidth != other.MaxWidth || PeakSpace != other.PeakSpace || PeakCloseFactor != other.PeakCloseFactor || MinTem != other.MinTem || MaxTem != other.MaxTem)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Resolves the getters into the clone's own fields before detaching it from the Assay. The
		/// copy keeps the same identifying values but no longer follows later changes to the assay.
		/// </summary>
		public MeltAssayAnalysisSetting DeepClone()
		{
			MeltAssayAnalysisSetting meltAssayAnalysisSetting = (MeltAssayAnalysisSetting)MemberwiseClone();
			meltAssayAnalysisSetting._detectorName = DetectorName;
			meltAssayAnalysisSetting._channelIndex = ChannelIndex;
			meltAssayAnalysisSetting._assayName = AssayName;
			meltAssayAnalysisSetting.Assay = null;
			meltAssayAnalysisSetting._tubeName = TubeName;
			return meltAssayAnalysisSetting;
		}

		/// <summary>
		/// Restores only the stored fields and never an Assay, so a deserialized setting is always
		/// detached. tubeName may be missing from stored data, in which case it stays null.
		/// </summary>
		protected MeltAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
		{
			_detectorName = info.GetString("detectorName");
			_channelIndex = info.GetByte("channelIndex");
			_assayName = info.GetString("assayName");
			try
			{
				_tubeName = info.GetString("tubeName");
			}
			catch (Exception)
			{
			}
			Used = info.GetBoolean("used");
			MinTm = info.GetDouble("minTm");
			MaxWidth = info.GetDouble("maxWidth");
			MinWidth = info.GetDouble("minWidth");
			PeakSpace = info.GetDouble("peakSpace");
			PeakCloseFactor = info.GetDouble("peakCloseFactor");
			MinTem = info.GetDouble("minTem");
			MaxTem = info.GetDouble("maxTem");
			MinTm = info.GetDouble("minTm");
			MinWidth = info.GetDouble("minWidth");
		}

		/// <summary>
		/// Writes the resolved getter values, so a bound setting is saved with its assay's current
		/// names and channel.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("detectorName", DetectorName);
			info.AddValue("channelIndex", ChannelIndex);
			info.AddValue("assayName", AssayName);
			info.AddValue("tubeName", TubeName);
			info.AddValue("used", Used);
			info.AddValue("minTm", MinTm);
			info.AddValue("maxWidth", MaxWidth);
			info.AddValue("minWidth", MinWidth);
			info.AddValue("peakSpace", PeakSpace);
			info.AddValue("peakCloseFactor", PeakCloseFactor);
			info.AddValue("minTem", MinTem);
			info.AddValue("maxTem", MaxTem);
		}
	}
}
