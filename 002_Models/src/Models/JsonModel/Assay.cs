/*
 * Describes one detection target. It holds a name, a dye object or just a dye name, a channel,
 * tube and remark, reference concentration or Ct, render settings, free-form properties, judgement
 * targets and printing text. DyeName prefers the linked Dye and falls back to a stored name, so
 * loaded or cloned data keeps a dye name even without the Dye object. Detector is not saved;
 * AssayCollection assigns it when the assay is added. The first five fields are read strictly on
 * load, and every later field is read inside its own try/catch, so data lacking those keys still
 * loads with defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 检测对象
	/// </summary>
	[Serializable]
	public class Assay : ICesModel<Assay>, ISerializable
	{
		private Dye _dye;

		/// <summary>
		/// Fallback dye name, used only while _dye is null. It is filled from serialized data or by
		/// DeepClone.
		/// </summary>
		private string _dyeName;

		private string _name;

		private string _TubeName;
		/// <summary>
		/// 备注
		/// </summary>
		private string _Remark;
		/// <summary>
		/// 采样信件
		/// </summary>
		private string _qualityTemp;

		private const int schema = 4;

		public string Name
		{
			get { return _name; }
			set { _name = value == string.Empty ? "" : value; }
		}

		public string DyeName
		{
			get
			{
				if (_dye == null) return _dyeName;
				return _dye.Name;
			}
		}

		public Dye Dye
		{
			get { return _dye; }
			set { _dye = value; }
		}

		public string TubeName
		{
			get { return _TubeName; }
			// TubeName and Remark store an empty string as null, so empty and missing values
			// compare equal in AreEqual.
			set { _TubeName = value == string.Empty ? null : value; }
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get { return _Remark; }
			set { _Remark = value == string.Empty ? null : value; }
		}

		public byte ChannelIndex { get; set; }

		public Detector Detector { get; set; }

		public RenderSetting RenderSetting { get; private set; }

		public Dictionary<string, string> Properties { get; set; }

		public double? ReferenceConcentration { get; set; }

		public double? ReferenceCt { get; set; }

		public string PrintReferenceValue { get; set; }
		/// <summary>
		/// 采样信件
		/// </summary>
		public string QualityTemp
		{
			get { return _qualityTemp; }
			set { _qualityTemp = value; }
		}
		/// <summary>
		/// 阳性固定值
		/// </summary>
		public string PositiveTemp { get; set; }

		public NegativeJudgementTargets Judgement { get; set; }

		/// <summary>
		/// RenderSetting and Properties start non-null here. AreEqual and DeepClone call
		/// RenderSetting without a null check and rely on this.
		/// </summary>
		public Assay()
		{
			this.RenderSetting = new RenderSetting();
			this.Properties = new Dictionary<string, string>();
		}

		/// <summary>
		/// Only names, texts, reference values, judgement and render setting are compared.
		/// ChannelIndex, Properties, Detector and any Dye detail beyond its name are ignored.
		/// </summary>
		public bool AreEqual(Assay other)
		{
			return (other != null
				&& DyeName == other.DyeName
				&& this.Name == other.Name
				&& this.TubeName == other.TubeName
				&& this.Remark == other.Remark
				&& this.PrintReferenceValue == other.PrintReferenceValue
				&& this.ReferenceConcentration == other.ReferenceConcentration
				&& this.ReferenceCt == other.ReferenceCt
				&& Judgement == other.Judgement
				&& this.PositiveTemp == other.PositiveTemp
				&& this.QualityTemp == other.QualityTemp
				&& this.RenderSetting.AreEqual(other.RenderSetting));
		}

		public Assay DeepClone()
		{
			// Detector is not copied, so the clone has none until something assigns it, for
			// example by inserting it into an AssayCollection. Properties gets a new dictionary
			// with the same entries.
			return new Assay()
			{
				_dyeName = this.DyeName,
				Dye = this.Dye == null ? null : this.Dye.DeepClone(),
				ChannelIndex = this.ChannelIndex,
				Name = this.Name,
				Remark = this.Remark,
				TubeName = this.TubeName,
				RenderSetting = this.RenderSetting.DeepClone(),
				PositiveTemp = this.PositiveTemp,
				QualityTemp = this.QualityTemp,
				Properties = this.Properties == null ? null : new Dictionary<string, string>(this.Properties),
				ReferenceConcentration = this.ReferenceConcentration,
				ReferenceCt = this.ReferenceCt,
				PrintReferenceValue = this.PrintReferenceValue,
				Judgement = this.Judgement,
			};
		}

		#region Serializable Support
		protected Assay(SerializationInfo info, StreamingContext context)
		{
			// These reads sit outside any try block, so an exception from any of them aborts the
			// whole load.
			_dyeName = info.GetString("dyeName");
			this.Dye = info.GetValue<Dye>("dye");
			this.ChannelIndex = info.GetByte("channelIndex");
			this.Name = info.GetString("name");
			this.RenderSetting = info.GetValue<RenderSetting>("renderSetting");

			try
			{
				this.ReferenceConcentration = info.GetDouble("referenceConcentration");
			}
			catch (Exception)
			{
			}

			try
			{
				this.ReferenceCt = info.GetDouble("referenceCt");
			}
			catch (Exception)
			{
			}

			try
			{
				// tubeName is assigned only when it is present and non-null, so a stored null
				// leaves TubeName as constructed.
				if (info.GetString("tubeName") != null)
				{
					TubeName = info.GetString("tubeName");
				}
			}
			catch (Exception)
			{
			}


			try
			{
				this.Properties = info.GetValue<Dictionary<string, string>>("properties");
			}
			catch (Exception)
			{
			}

			try
			{
				this.Properties = info.GetValue<Dictionary<string, string>>("properties");
			}
			catch (Exception)
			{
			}

			try
			{
				Remark = info.GetString("remark");
			}
			catch (Exception)
			{
			}

			try
			{
				this.PrintReferenceValue = info.GetValue<string>("printReferenceValue");
			}
			catch (Exception)
			{
			}

			try
			{
				this.PositiveTemp = info.GetValue<string>("positiveTemp");
			}
			catch (Exception)
			{
			}

			try
			{
				this.QualityTemp = info.GetValue<string>("qualityTemp");
			}
			catch (Exception)
			{
			}

			try
			{
				// The judgement is stored as its int value and cast back. The cast accepts an int
				// that has no matching enum member.
				this.Judgement = (NegativeJudgementTargets)info.GetInt32("judgement");
			}
			catch (Exception)
			{
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("name", Name);
			info.AddValue("channelIndex", ChannelIndex);
			// Both the Dye object and the computed DyeName are written, so a load can restore the
			// name even when the dye entry is null.
			info.AddValue("dye", this.Dye);
			info.AddValue("dyeName", DyeName);
			info.AddValue("renderSetting", this.RenderSetting);
			info.AddValue("properties", Properties);
			info.AddValue("printReferenceValue", PrintReferenceValue);
			info.AddValue("positiveTemp", PositiveTemp);
			info.AddValue("qualityTemp", QualityTemp);
			info.AddValue("tubeName", TubeName);
			info.AddValue("remark", Remark);
			info.AddValue("referenceConcentration", ReferenceConcentration);
			info.AddValue("referenceCt", ReferenceCt);
			info.AddValue("judgement", (int)Judgement);
		}
		#endregion
	}
}
