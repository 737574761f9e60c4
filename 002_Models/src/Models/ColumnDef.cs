/*
 * Describes a column by name and data type, plus a string property bag that holds per-language
 * display names and formats under keys such as "fr-FR.Name". The Name and DataType setters raise
 * PropertyChanged on every assignment, even when the value is unchanged. Serialization writes a
 * schema number, the name, the type as a byte and the property bag, and the protected constructor
 * reads them back in the same form.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models {
    [Serializable]
    public class ColumnDef : ICesModel<ColumnDef>, ISerializable, INotifyPropertyChanged {
        /// <summary>
        /// These are public fields, so writing them directly skips the PropertyChanged notification
        /// that the properties raise.
        /// </summary>
        public string _name;
        public ColumnDataType _dataType;
        /// <summary>
        /// Written on serialization. The reading constructor fetches it but does not branch on it.
        /// </summary>
        private const int schema = 1;

        public string Name {
            get { return _name; }
            set {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public ColumnDataType DataType {
            get { return _dataType; }
            set {
                _dataType = value;
                OnPropertyChanged("DataType");
            }
        }

        public StringProperties Properties {
            get;
            private set;
        }

        public ColumnDef()
            : base() {
            Properties = new StringProperties();
        }

        #region ICesModel<ColumnDef> 成员

        /// <summary>
        /// Compares name, type and the whole property bag; other must not be null.
        /// </summary>
        public bool AreEqual(ColumnDef other) {
            return this.Name == other.Name && this.DataType == other.DataType && this.Properties.AreEqual(other.Properties);
        }

        /// <summary>
        /// The clone gets its own copy of the property bag, so later localized edits on either
        /// object do not show in the other.
        /// </summary>
        public ColumnDef DeepClone() {
            return new ColumnDef() {
                Name = this.Name,
                DataType = this.DataType,
                Properties = this.Properties.DeepClone()
            };
        }

        #endregion

        #region ISerializable 成员

        protected ColumnDef(SerializationInfo info, StreamingContext context) {
            var schemaVersion = info.GetInt32("schema");
            this.Name = info.GetString("Name");
            // DataType is stored as a byte, so it round-trips only for enum values from 0 to 255.
            this.DataType = (ColumnDataType)info.GetByte("DataType");
            this.Properties = info.GetValue<StringProperties>("Properties");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("schema", schema);
            info.AddValue("Name", this.Name);
            info.AddValue("DataType", (byte)this.DataType);
            info.AddValue("Properties", this.Properties);
        }

        #endregion

        /// <summary>
        /// 获取本地化名称
        /// </summary>
        public string GetLocalizedName(string langName = null) {
            // Returns null when no name is stored under that language's key.
            return Properties.Get(GetLocalizedKey("Name", langName));
        }

        /// <summary>
        /// 设置本地化名称
        /// </summary>
        /// <param name="displayName">名称</param>
        /// <param name="langName">语言代号，如fr-FR，为空则使用应用程序当前语言</param>
        public void SetLocalizedName(string displayName, string langName = null) {
            // Substring(3) drops the first three characters whenever the marker appears anywhere,
            // so "(*)Ct" becomes "Ct". A null displayName throws here.
            if (displayName.Contains("(*)")) {
                displayName = displayName.Substring(3);
            }
            // StringProperties.Set would remove the key for a null value, but displayName cannot
            // be null by this point because Contains already ran on it.
            Properties.Set(GetLocalizedKey("Name", langName), displayName);
        }

        /// <summary>
        /// 获取本地化格式
        /// </summary>
        public string GetLocalizedFormat(string langName = null) {
            return Properties.Get(GetLocalizedKey("Format", langName));
        }

        /// <summary>
        /// 设置本地化格式
        /// </summary>
        /// <param name="format"></param>
        /// <param name="langName"></param>
        public void SetLocalizedFormat(string format, string langName = null) {
            // A null format removes the entry for that language instead of storing null.
            Properties.Set(GetLocalizedKey("Format", langName), format);
        }

        /// <summary>
        /// 获取本地化键值
        /// </summary>
        /// <param name="key">键名</param>
        /// <param name="langName">语种Code</param>
        /// <returns>返回本地化键名</returns>
        public string GetLocalizedKey(string key, string langName = null) {
            // A null or empty langName falls back to the application's current language name.
            if (string.IsNullOrEmpty(langName))
                langName = I18nHelper.GetCurrentLangName();
            // Example: key "Name" with langName "fr-FR" gives "fr-FR.Name".
            return string.Format("{0}.{1}", langName, key);
        }

        public override string ToString() {
            return string.Format("{0},{1}", Name, DataType);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised by the Name and DataType setters.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) {
            // 引发事件 
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
