/*
 * Quality-control rules. Each rule has an id, a numeric threshold, a used flag and a
 * StringProperties bag holding per-language descriptions and an optional display override.
 * KnownQcRules names the four built-in ids and builds their default rules with EN, ZH and JA
 * descriptions. It also decides whether a value may be edited: a rule with a display override
 * refuses new values. Descriptions are stored under "language.Desciption" keys and default to the
 * current language. QcRule serializes schema 1, including the bag.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    public static class KnownQcRules
    {
        /// <summary>
        /// 阴性对照扩增异常
        /// </summary>
        public static string NcAmp = "NcAmp";
        /// <summary>
        /// 阳性对照无扩增
        /// </summary>
        public static string PcNoAmp = "PcNoAmp";
        /// <summary>
        /// 未知品不扩增
        /// </summary>
        public static string UnkNoAmp = "UnkNoAmp";
        /// <summary>
        /// 标准不扩增
        /// </summary>
        public static string StdNoAmp = "StdNoAmp";

        /// <summary>
        /// A new array is built on each call, so callers can change it without affecting later
        /// calls.
        /// </summary>
        public static string[] AllRoleIds
        {
            get
            {
                return new string[] { NcAmp, PcNoAmp, UnkNoAmp, StdNoAmp };
            }
        }

        public static QcRule GetDefaultRule(string ruleId)
        {
            // Every default rule starts in use. An id that is not one of the four throws
            // ApplicationException instead of returning null.
            QcRule rule = new QcRule() { RuleId = ruleId, IsUsed = true };

            if(ruleId == NcAmp)
            {
                rule.Value = 38;
                rule.SetLocalizedDesciption("Negative control with a Ct less than", I18nHelper.EN);
                rule.SetLocalizedDesciption("阴性控制Ct小于", I18nHelper.ZH);
                rule.SetLocalizedDesciption("基準値以下の陰性コントロール(N)", I18nHelper.JA);
            }
            else if (ruleId == PcNoAmp)
            {
                rule.Value = 30;
                rule.SetLocalizedDesciption("Positive control with a Ct greater than", I18nHelper.EN);
                rule.SetLocalizedDesciption("阳性控制Ct大于", I18nHelper.ZH);
                rule.SetLocalizedDesciption("基準値以上の陽性コントロール(P)", I18nHelper.JA);
            }
            else if (ruleId == UnkNoAmp)
            {
                // For the two no-Ct rules, "N/A" differs from Value.ToString(), so the
                // DisplayValue setter stores it as an override. This makes SetRuleValue and
                // CanEditValue refuse edits for these rules.
                rule.Value = 999;
                rule.DisplayValue = "N/A";
                rule.SetLocalizedDesciption("Unknown without a Ct", I18nHelper.EN);
                rule.SetLocalizedDesciption("未知品没有扩增", I18nHelper.ZH);
                rule.SetLocalizedDesciption("Ct値算出不能の測定検体(U)", I18nHelper.JA);
            }
            else if (ruleId == StdNoAmp)
            {
                rule.Value = 999;
                rule.DisplayValue = "N/A";
                rule.SetLocalizedDesciption("Standard without a Ct", I18nHelper.EN);
                rule.SetLocalizedDesciption("标准品没有扩增", I18nHelper.ZH);
                rule.SetLocalizedDesciption("Ct値算出不能の標準検体(S)", I18nHelper.JA);
            }
            else throw new ApplicationException("Unknown ruleId '" + ruleId + "'");

            return rule;
        }

        public static string GetFullDescription(QcRule rule)
        {
            // The no-Ct rules show only their description, and the others append the value. With
            // English as the current language, the default NcAmp rule gives "Negative control with
            // a Ct less than 38".
            if (rule.RuleId == UnkNoAmp || rule.RuleId == StdNoAmp) return rule.Description;
            else return rule.Description + " " + rule.DisplayValue;
        }

        public static bool SetRuleValue(QcRule rule, string value)
        {
            // Any stored display override blocks the change. Text that is not a double (current
            // culture) also returns false and leaves Value unchanged.
            if (rule.Properties.Get(QcRule.PROP_DISPLAY_VALUE) != null) return false;

            double val;
            if (double.TryParse(value, out val))
            {
                rule.Value = val;
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool CanEditValue(QcRule rule)
        {
            if (rule.Properties.Get(QcRule.PROP_DISPLAY_VALUE) != null) return false;
            
            return true;
        }
    }

    [Serializable]
    public class QcRule: ICesModel<QcRule>, ISerializable
    {
        const int schema = 1;

        public string RuleId { get; set; }
        public double Value { get; set; }
        /// <summary>
        /// 内控反应的描述
        /// </summary>
        public string Description { get { return GetLocalizedDesciption();  } }

        /// <summary>
        /// 当前设置是否被使用
        /// </summary>
        public bool IsUsed { get; set; }

        /// <summary>
        /// Falls back to Value.ToString() in the current culture when no override is stored.
        /// </summary>
        public string DisplayValue {
            get {
                string disval = Properties.Get(PROP_DISPLAY_VALUE);
                return disval == null ? Value.ToString() : disval;
            }
            set {
                // Text equal to the current value's string passes null for the key instead of
                // storing a duplicate; any other text becomes the override. The comparison uses
                // Value at that moment, so set Value first, and changing Value later leaves an
                // existing override in place.
                if(value != Value.ToString()) Properties.Set(PROP_DISPLAY_VALUE, value);
                else Properties.Set(PROP_DISPLAY_VALUE, null);
            }
        }

        /// <summary>
        /// Only DeepClone and the deserializing constructor replace the bag.
        /// </summary>
        public StringProperties Properties { get; private set; }

        public QcRule()
        {
            this.Properties = new StringProperties();
        }

        /// <summary>
        /// Key shared with KnownQcRules, whose edit checks look only for its presence.
        /// </summary>
        internal const string PROP_DISPLAY_VALUE = "DisplayValue";

        #region CesClone ICesModel members

        public bool AreEqual(QcRule other)
        {
            return RuleId == other.RuleId
                && Value == other.Value
                && IsUsed == other.IsUsed
                && Properties.AreEqual(other.Properties);
        }

        /// <summary>
        /// Builds a new rule rather than using MemberwiseClone, so the clone gets its own copy of
        /// the bag, together with its descriptions and display override.
        /// </summary>
        public QcRule DeepClone()
        {
            return new QcRule()
            {
                RuleId = RuleId,
                Value = Value,
                IsUsed = IsUsed,
                Properties = Properties.DeepClone()
            };
        }

        protected QcRule(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            //read data from serialized object
            RuleId = info.GetString("RuleId");
            Value = info.GetDouble("Value");
            IsUsed = info.GetBoolean("IsUsed");
            Properties = info.GetValue<StringProperties>("Properties");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("RuleId", RuleId);
            info.AddValue("Value", Value);
            info.AddValue("IsUsed", IsUsed);

            info.AddValue("Properties", Properties);
        }

        #endregion

        public string GetLocalizedDesciption(string langName=null)
        {
            return Properties.Get(GetLocalizedKey("Desciption", langName));
        }

        public void SetLocalizedDesciption(string desciption, string langName=null)
        {
            Properties.Set(GetLocalizedKey("Desciption", langName), desciption);
        }

        /// <summary>
        /// A null or empty language falls back to the current language name; for a language name
        /// "xx", the key "Desciption" becomes "xx.Desciption".
        /// </summary>
        public string GetLocalizedKey(string key, string langName = null )
        {
            if (string.IsNullOrEmpty(langName)) langName = I18nHelper.GetCurrentLangName();
            return string.Format("{0}.{1}", langName, key);
        }
    }
}
