/*
 * Describes one assay: its name, dye, tube name, remark, quality and positive temperatures, render
 * settings, and a key-value list of string properties. The reference concentration, reference Ct,
 * print reference value and judgement target live as text inside Properties and are parsed on
 * every read, so they are saved and cloned together with Properties. Only the dye's name is saved
 * and cloned, not the Dye object; DyeName falls back to that stored name when no Dye is set. The
 * deserialization constructor reads fields by schema version, up to 4.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class Assay : ICesModel<Assay>, ISerializable
    {
        /// <summary>
        /// _dye is neither serialized nor cloned. _dyeName holds the name restored by
        /// deserialization or DeepClone and is used only while _dye is null.
        /// </summary>
        private Dye _dye;
        private string _dyeName;
        private string _name;
        private string _TubeName;
        private string _Remark;

        
        private string _qualityTemp;

        #region 构造函数

        public Assay()
        {
            RenderSetting = new RenderSetting();
            Properties = new StringProperties();
        }

        #endregion

        #region 数据

        public string Name
        {
            get { return _name; }
            set { _name = value == string.Empty ? "" : value; }
        }

        public string DyeName
        {
            get
            {
                return _dye != null ? _dye.Name : _dyeName;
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
            // An empty string is stored as null, so "" and null compare equal in AreEqual; Remark
            // follows the same rule.
            set { _TubeName = value == string.Empty ? null : value; }
        }

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value == string.Empty ? null : value; }
        }
        
        //染料对应的检测通道
        public byte ChannelIndex
        {
            get
            {
                // Requires Dye to be set, because it is dereferenced without a check; a dye on
                // channel 1 gives index 0.
                return (byte)(Dye.Channel - 1);
            }
        }


        /// <summary>
        /// Detector is not compared, cloned or serialized, so it is lost on DeepClone and on a save
        /// and load round trip.
        /// </summary>
        public Detector Detector { get; set; }
        
        
        /// <summary>
        /// Assay的呈现设置
        /// </summary>
        public RenderSetting RenderSetting { get; private set; }

        /// <summary>
        /// 用于保存其他属性的KV列表
        /// </summary>
        public StringProperties Properties { get; private set; }
        

        //添加参考浓度判断
        public double? ReferenceConcentration
        {
            get
            {
                double? reference = null;
                // A missing key or text that does not parse as a double gives null.
                var str = Properties.Get("ReferenceConcentration");
                if (str != null)
                {
                    double referenceConcentration;
                    if (double.TryParse(str, out referenceConcentration))
                        reference = (double?)referenceConcentration;
                }
                return reference;
            }
            set
            {
                // Null, zero or negative values store null under the key, so the getter then
                // returns null; for example, setting 0 reads back as null.
                if (value == null || value.Value <= 0D) 
                    Properties.Set("ReferenceConcentration", null);
                else
                    Properties.Set("ReferenceConcentration", ConcentrationHelper.Format(value.Value));
            }
        }
        
        /// <summary>
        /// 参考Ct值
        /// </summary>
        public double? ReferenceCt
        {
            get
            {
                double? reference = null;
                var str = Properties.Get("ReferenceCt");
                if (str != null)
                {
                    double referenceCt;
                    if (double.TryParse(str, out referenceCt))
                        reference = referenceCt;
                }
                return reference;
            }
            set
            {
                // The value is written with ToString and read back with double.TryParse, both
                // using the current culture.
                if (value == null || value.Value <= 0D)
                    Properties.Set("ReferenceCt", null);
                else
                    Properties.Set("ReferenceCt", value.Value.ToString());
            }
        }

        public string PrintReferenceValue
        {
            get
            {
                return Properties.Get("PrintReferenceValue");
            }
            set
            {
                Properties.Set("PrintReferenceValue",value);
            }
        }

        /// <summary>
        /// 质控温度
        /// </summary>
        public string QualityTemp
        {
            get
            { return _qualityTemp; }
            set
            {
                _qualityTemp = value;
            }
        }

        /// <summary>
        /// 阳性温度
        /// </summary>
        public string PositiveTemp { get; set; }

        
        public NegativeJudgementTargets Judgement
        {
            get
            {
                var judgement = Properties.Get("Judgement");
                // The stored text is matched against the enum's integer values; a missing key or
                // any other text yields None.
                if (judgement == ((int)NegativeJudgementTargets.Concentration).ToString())
                    return NegativeJudgementTargets.Concentration;
                if (judgement == ((int)NegativeJudgementTargets.Ct).ToString())
                    return NegativeJudgementTargets.Ct;
                return NegativeJudgementTargets.None;
            }
            set
            {
                Properties.Set("Judgement", ((int)value).ToString());
            }
        }

        #endregion

        #region ICesModel会员

        private const int schema = 4;

        /// <summary>
        /// The dye is compared by name only, and the property-backed values are compared as parsed
        /// values. Properties is then compared as a whole as well.
        /// </summary>
        public bool AreEqual(Assay other)
        {
            if (other == null) return false;

            if (DyeName != other.DyeName || Name != other.Name ||  TubeName != other.TubeName || Remark != other.Remark 
                || PrintReferenceValue != other.PrintReferenceValue
                || ReferenceConcentration != other.ReferenceConcentration
                || ReferenceCt != other.ReferenceCt
                || Judgement != other.Judgement || PositiveTemp != other.PositiveTemp 
                || QualityTemp != other.QualityTemp

                || !RenderSetting.AreEqual(other.RenderSetting))
                return false;
            if (!Properties.AreEqual(other.Properties))
                return false;
            return true;
        }

        /// <summary>
        /// Dye and Detector are not copied. The copy keeps the dye name through _dyeName, so
        /// DyeName matches, but Dye is null and reading ChannelIndex on the copy fails. Reference
        /// values and judgement travel inside the cloned Properties.
        /// </summary>
        public Assay DeepClone()
        {
            var copy = new Assay();
            copy._dyeName = DyeName;
            copy.Name = Name;
            copy.Remark = Remark;
            copy.TubeName = TubeName;
            copy.RenderSetting = RenderSetting.DeepClone();
            copy.Properties = Properties.DeepClone();
            copy.PositiveTemp = PositiveTemp;

            copy.QualityTemp = QualityTemp;
            return copy;
        }

        protected Assay(SerializationInfo info, StreamingContext context)
        {
            var ver = info.GetInt32("schema");

            _dyeName = info.GetString("DyeName");
            Name = info.GetString("Name");

            RenderSetting = info.GetValue<RenderSetting>("RenderSetting");

            // If the TubeName or Remark key is missing, GetString throws, the exception is
            // swallowed and both fields can stay null; a failure on TubeName also skips reading
            // Remark.
            try
            {
                if (info.GetString("TubeName") != null)
                {
                    TubeName = info.GetString("TubeName");
                }

                Remark = info.GetString("Remark");
            }
            catch (Exception)
            {
            }

            // Version 1 data has no Properties, so an empty list is created; otherwise the
            // property-backed getters would fail on null.
            if (ver > 1)
                Properties = info.GetValue<StringProperties>("Properties");
            else
                Properties = new StringProperties();

            // This runs after Properties is loaded and writes the separately stored value back
            // into it, overwriting whatever that key held.
            if (ver > 2)
                PrintReferenceValue = info.GetValue<string>("PrintReferenceValue");

            if (ver > 3)
            {


                PositiveTemp = info.GetValue<string>("PositiveTemp");
                QualityTemp = info.GetValue<string>("QualityTemp");
            }
        }

        /// <summary>
        /// PrintReferenceValue is saved both inside Properties and as its own key; the constructor
        /// lets the separate key win.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Name", Name);
            info.AddValue("DyeName", DyeName);
            info.AddValue("RenderSetting", RenderSetting);
            info.AddValue("Properties", Properties);
            info.AddValue("PrintReferenceValue",PrintReferenceValue);
            info.AddValue("PositiveTemp", PositiveTemp);
            info.AddValue("QualityTemp", QualityTemp);
            info.AddValue("TubeName", TubeName);
            info.AddValue("Remark", Remark);
        }

        #endregion
    }
}
