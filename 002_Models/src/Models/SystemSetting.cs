/*
 * Groups the channel settings, column settings and a key-value list of string properties. All
 * three are created in the constructor and replaced as a whole by DeepClone and by the
 * deserialization constructor. AppTitle and LangName are read-only views of Properties entries, so
 * they change only through Properties.Set. Equality and cloning are delegated to each of the three
 * parts.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class SystemSetting : ICesModel<SystemSetting>, ISerializable
    {
        public ChannelSetting Channel { get; private set; }
        public ColumnSetting ColumnSetting { get; private set; }
        public StringProperties Properties { get; private set; }

        public SystemSetting()
        {
            Channel = new ChannelSetting();
            Properties = new StringProperties();
            ColumnSetting = new ColumnSetting();
        }

        #region 属性功能函数

        /// <summary>
        /// Returns whatever Properties holds under "AppTitle"; LangName reads "LangName" the same
        /// way.
        /// </summary>
        public string AppTitle
        {
            get { return Properties.Get("AppTitle"); }
        }


        public string LangName
        {
            get { return Properties.Get("LangName"); }
        }


        #endregion

        #region ICesModel成员

        const int schema = 1;

        /// <summary>
        /// other must not be null; checking stops at the first part that differs.
        /// </summary>
        public bool AreEqual(SystemSetting other)
        {
            if (!Channel.AreEqual(other.Channel))
                return false;
            if (!Properties.AreEqual(other.Properties))
                return false;
            if (!ColumnSetting.AreEqual(other.ColumnSetting))
                return false;
            return true;
        }

        public SystemSetting DeepClone()
        {
            var copy = new SystemSetting();
            copy.Channel = Channel.DeepClone();
            copy.Properties = Properties.DeepClone();
            copy.ColumnSetting = ColumnSetting.DeepClone();
            return copy;
        }

        /// <summary>
        /// All three keys are read for every version, so stored data must contain each of them.
        /// </summary>
        protected SystemSetting(SerializationInfo info, StreamingContext context)
        {
            var ver = info.GetInt32("schema");

            Channel = info.GetValue<ChannelSetting>("Channel");
            Properties = info.GetValue<StringProperties>("Properties");
            ColumnSetting = info.GetValue<ColumnSetting>("ColumnSetting");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Channel", Channel);
            info.AddValue("Properties", Properties);
            info.AddValue("ColumnSetting", ColumnSetting);
        }

        #endregion
    }
}
