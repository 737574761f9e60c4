/*
 * Settings for a negative judgement: an optional reference concentration, an optional reference
 * Ct, the text printed for the reference, and which targets are judged. AreEqual compares all four
 * properties. DeepClone is a member copy, which is enough because every member is a nullable
 * double, string or enum. Serialization writes schema 2, and schema 1 payloads load without the
 * print text.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class NegativeJudgementSetting: ICesModel<NegativeJudgementSetting>, ISerializable
    {
        const int schema = 2;

        /// <summary>
        /// 阳性的参考浓度值
        /// </summary>
        public double? ReferenceConcentration { get; set; }
        /// <summary>
        /// 参考的Ct 值，优先使用
        /// </summary>
        public double? ReferenceCt { get; set; }
        /// <summary>
        /// 参考值的打印呈现值
        /// </summary>
        public string PrintReferenceValue { get; set; }

        /// <summary>
        /// 内控品判断项目
        /// </summary>
        public NegativeJudgementTargets Judgement { get; set; }

        public NegativeJudgementSetting()
        {
        }

        /// <summary>
        /// PrintReferenceValue is not set here and stays null.
        /// </summary>
        public NegativeJudgementSetting(double? referenceConcentration, double? referenceCt, NegativeJudgementTargets judgement)
        {
            this.ReferenceConcentration = referenceConcentration;
            this.ReferenceCt = referenceCt;
            this.Judgement = judgement;
        }

        #region CesClone ICesModel members

        public bool AreEqual(NegativeJudgementSetting other)
        {
            // Nullable == is true when both sides are null and false when only one is, so an unset
            // reference differs from any number.
            return ReferenceConcentration == other.ReferenceConcentration
                && ReferenceCt == other.ReferenceCt
                && PrintReferenceValue == other.PrintReferenceValue
                && Judgement == other.Judgement;
        }
        
        public NegativeJudgementSetting DeepClone()
        {
            return (NegativeJudgementSetting)this.MemberwiseClone();
        }
        #endregion

        #region Seriazation
        protected NegativeJudgementSetting(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            //read data from serialized object
            ReferenceConcentration = info.GetValue<double?>("ReferenceConcentration");
            ReferenceCt = info.GetValue<double?>("ReferenceCt");
            // Judgement is stored as a byte and cast back to the enum.
            Judgement = (NegativeJudgementTargets)info.GetByte("Judgement");

            // Schema 1 payloads have no print text, so PrintReferenceValue stays null.
            if (version >= 2)
                PrintReferenceValue = info.GetValue<string>("PrintReferenceValue");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ReferenceConcentration", ReferenceConcentration);
            info.AddValue("ReferenceCt", ReferenceCt);
            info.AddValue("Judgement", (byte)Judgement);

            info.AddValue("PrintReferenceValue", PrintReferenceValue);
        }
        #endregion
    }
}
