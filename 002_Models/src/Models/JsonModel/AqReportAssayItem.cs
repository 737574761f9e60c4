/*
 * Stores one row of an absolute-quantification report. A row holds the channel, the measured
 * result, the reference value and its printable text, a conclusion code, the tube and assay names,
 * and two flags. It is compared field by field, cloned with a memberwise copy, and serialized with
 * each field under its own key.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 绝对定量报告列表
	/// </summary>
	[Serializable]
	public class AqReportAssayItem : ICesModel<AqReportAssayItem>, ISerializable
	{
		/// <summary>
		/// 通道号
		/// </summary>
		public byte ChannelIndex { get; set; }
		/// <summary>
		/// 是否允许打印
		/// </summary>
		public bool IsPrinted { get; set; }
		/// <summary>
		///检测结果
		/// </summary>
		public double DetectResult { get; set; }
		/// <summary>
		/// 参考值
		/// </summary>
		public double ReferenceValue { get; set; }
		/// <summary>
		/// 参考值(打印)
		/// </summary>
		public string PrintReferenceValue { get; set; }
		/// <summary>
		/// 是否基于ct判断
		/// </summary>
		public bool IsJudgeByCt { get; set; }
		/// <summary>
		/// 检测结论
		/// </summary>
		public int Conclusion { get; set; }
		/// <summary>
		///检测物名称
		/// </summary>
		public string Title { get; set; }
		/// <summary>
		/// 管孔名称
		/// </summary>
		public string TubeName { get; set; }
		
		private const int schema = 5;

		public AqReportAssayItem()
		{

		}

		/// <summary>
		/// other must not be null. The doubles are compared with ==, so two NaN results count as
		/// different.
		/// </summary>
		public bool AreEqual(AqReportAssayItem other)
		{
			return (this.ChannelIndex == other.ChannelIndex
				&& this.DetectResult == other.DetectResult
				&& this.ReferenceValue == other.ReferenceValue
				&& this.PrintReferenceValue == other.PrintReferenceValue
				&& this.Conclusion == other.Conclusion
				&& this.IsPrinted == other.IsPrinted
				&& this.IsJudgeByCt == other.IsJudgeByCt
				&& this.TubeName == other.TubeName
				&& this.Title == other.Title);
		}

		public AqReportAssayItem DeepClone()
		{
			// A memberwise copy works as a deep clone here, because every field is a value type or
			// an immutable string.
			return (AqReportAssayItem)this.MemberwiseClone();
		}

        #region Serializable Support
        protected AqReportAssayItem(SerializationInfo info, StreamingContext context)
        {
            this.ChannelIndex = info.GetByte("channelIndex");
			this.IsPrinted = info.GetBoolean("printed");
            this.DetectResult = info.GetDouble("detectResult");
            this.ReferenceValue = info.GetDouble("referenceValue");
			this.IsJudgeByCt = info.GetBoolean("judgeByCt");
            // Conclusion is an int but is stored as a byte, so only codes from 0 to 255 survive a
            // save and load.
            this.Conclusion = info.GetByte("conclusion");
            this.PrintReferenceValue = info.GetString("printReferenceValue");
            this.TubeName = info.GetString("tubeName");
            // Title is read last and on its own, so data without a title key still loads and
            // leaves Title null.
            try { this.Title = info.GetString("title"); }
            catch (Exception) { }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("channelIndex", ChannelIndex);
            info.AddValue("detectResult", DetectResult);
            info.AddValue("referenceValue", ReferenceValue);
            // The byte written here pairs with GetByte in the constructor. Both sides must change
            // together if conclusion codes ever need a wider range.
            info.AddValue("conclusion", (byte)Conclusion);
            info.AddValue("printed", this.IsPrinted);
			info.AddValue("judgeByCt", IsJudgeByCt);
            info.AddValue("printReferenceValue", PrintReferenceValue);
            info.AddValue("tubeName", TubeName);
            info.AddValue("title", Title);
        }
        #endregion
    }
}
