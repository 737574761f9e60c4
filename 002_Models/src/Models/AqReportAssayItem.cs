/*
 * A serializable model of one assay's line on a report, holding its channel index, detection
 * result, reference value and print text, conclusion, print and Ct flags, title and tube name.
 * AreEqual compares all nine properties, and DeepClone is a member copy, which is enough because
 * every member is a value type, string or enum. GetObjectData always writes schema 5 with every
 * key. The deserializing constructor branches on the stored version so that older payloads, with
 * other key names or a text conclusion, still load.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class AqReportAssayItem : ICesModel<AqReportAssayItem>, ISerializable
    {
        /// <summary>
        /// Version written by GetObjectData and tested by the deserializing constructor; adding a
        /// key needs a higher number and a matching version check there.
        /// </summary>
        const int schema = 5;

        /// <summary>
        /// 通道下标(0-based)
        /// </summary>
        public byte ChannelIndex { get; set; }

        /// <summary>
        /// 是否打印
        /// </summary>
        public bool IsPrinted { get; set; }

        /// <summary>
        /// 检测结果
        /// </summary>
        public double DetectResult { get; set; }
        /// <summary>
        /// 参考浓度值
        /// </summary>
        public double ReferenceValue { get; set; }
        /// <summary>
        /// 参考值的打印呈现值
        /// </summary>
        public string PrintReferenceValue { get; set; }
        /// <summary>
        /// 是否使用Ct值作为结果判定
        /// </summary>
        public bool IsJudgeByCt { get; set; }

        public AqResultConclusion Conclusion { get; set; }

        public string Title { get; set; }

        public string TubeName { get; set; }

        public AqReportAssayItem()
        {
        }

        #region CesClone ICesModel members

        /// <summary>
        /// other must not be null, since its members are read directly. The doubles are compared
        /// with ==, so a NaN result never equals itself.
        /// </summary>
        public bool AreEqual(AqReportAssayItem other)
        {
            return ChannelIndex == other.ChannelIndex
                && DetectResult == other.DetectResult    
                && ReferenceValue == other.ReferenceValue
                && PrintReferenceValue == other.PrintReferenceValue
                && Conclusion == other.Conclusion
                && IsPrinted == other.IsPrinted
                && IsJudgeByCt == other.IsJudgeByCt
                && TubeName == other.TubeName
                && Title == other.Title;
        }

        /// <summary>
        /// MemberwiseClone gives an independent copy here because no property holds a mutable
        /// reference.
        /// </summary>
        public AqReportAssayItem DeepClone()
        {
            return (AqReportAssayItem)this.MemberwiseClone();
        }

        #endregion

        #region Seriazation
        protected AqReportAssayItem(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            //read data from serialized object
            ChannelIndex = info.GetByte("ChannelIndex");
             IsPrinted = info.GetBoolean("IsPrinted");

			// Before schema 2 the two values were stored under concentration key names and there
			// was no Ct flag, so IsJudgeByCt stays false for those payloads.
			if (version > 1)
            {
                DetectResult = info.GetDouble("DetectResult");
                ReferenceValue = info.GetDouble("ReferenceValue");
                IsJudgeByCt = info.GetBoolean("IsJudgeByCt");
            }
            else
            {
                DetectResult = info.GetDouble("DetectConcentration");
                ReferenceValue = info.GetDouble("ReferenceConcentration");
            }

            if (version > 2)
            {
                // From schema 3 the conclusion is stored as a byte, matching the cast in
                // GetObjectData.
                Conclusion = (AqResultConclusion)info.GetByte("Conclusion");
            }
            else
            {
                // Older payloads stored the conclusion as text. Null or empty gives Unknown, text
                // containing "Negative" or the Chinese word for negative gives Negative, and any
                // other text gives Positive. For example, "Weak Positive" gives Positive and
                // "Negative (low)" gives Negative.
                string c = info.GetString("Conclusion");
                if (string.IsNullOrEmpty(c)) Conclusion = AqResultConclusion.Unknown;
                else if (c.IndexOf("Negative") >= 0 || c.IndexOf("阴性") >= 0) Conclusion = AqResultConclusion.Negative;
                else Conclusion = AqResultConclusion.Positive;
            }

            // Payloads before schema 4 leave PrintReferenceValue null, and payloads before schema
            // 5 leave Title and TubeName null.
            if (version > 3) PrintReferenceValue = info.GetString("PrintReferenceValue");

            if (version >= 5)
            {
                Title = info.GetString("Title");
                TubeName = info.GetString("TubeName");
            }
        }

        /// <summary>
        /// Writes exactly the key names that the constructor's newest branches read back.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("DetectResult", DetectResult);
            info.AddValue("ReferenceValue", ReferenceValue);
            info.AddValue("Conclusion", (byte)Conclusion);
            info.AddValue("IsPrinted", IsPrinted);
            info.AddValue("IsJudgeByCt", IsJudgeByCt);
            info.AddValue("PrintReferenceValue", PrintReferenceValue);
            info.AddValue("Title", Title);
            info.AddValue("TubeName", TubeName);
        }
        #endregion 
    }
}
