/*
 * Holds the HRM analysis parameters for one assay: whether it is used, the pre-melt and post-melt
 * baseline temperature windows and a peak count, plus the assay's detector name, channel index and
 * assay name. When an Assay object is attached, those three identity values come from it.
 * Otherwise they come from private fields filled by the deserializing constructor or by DeepClone.
 * Cloning and serialization copy the resolved identity values into those fields, so a copy or a
 * reloaded instance still identifies its assay without an Assay reference until one is attached
 * again.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 面向HRM检测项的分析参数
    /// </summary>
    [Serializable]
    public class HRMAssayAnalysisSetting : ICesModel<HRMAssayAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// Used only while Assay is null. The setter writes here even when an assay is attached, in
        /// which case the stored value stays hidden until Assay is cleared.
        /// </summary>
        private string _detectorName;
        /// <summary>
        /// 检测通道名称
        /// </summary>
        public string DetectorName
        {
            get
            {
                // 如果Assay已设置，则直接使用Assay中的检测信息
                if (this.Assay != null)
                    return this.Assay.Detector.Name;
                else
                    return _detectorName;
            }
            set
            {
                _detectorName = value;
            }
        }

        /// <summary>
        /// Same scheme as _detectorName: this value is returned only while no Assay is attached.
        /// </summary>
        private byte _channelIndex;
        /// <summary>
        /// 通道所属的检测通道
        /// </summary>
        public byte ChannelIndex
        {
            get
            {
                // 如果Assay已设置，则直接使用Assay中的信息
                if (this.Assay != null)
                    return this.Assay.ChannelIndex;
                else
                    return _channelIndex;
            }
            set
            {
                _channelIndex = value;
            }
        }
        /// <summary>
        /// Only schema 1 exists, and the deserializing constructor reads every key without checking
        /// the version.
        /// </summary>
        private const int schema = 1;

        // schema 1
        private string _assayName;
        public string AssayName
        {
            get
            {
                // 如果Assay已设置，则直接使用Assay中的信息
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
        /// 检测项
        /// </summary>
        /// <remarks>
        /// 反序列化后需重新设置
        /// </remarks>
        public Assay Assay { get; set; }
           
        /// <summary>
        /// 是否使用该测定项进行BioWc分析
        /// </summary>
        public bool Used { get; set; }

        /// <summary>
        /// 熔解前基线起始点（单位：摄氏度）
        /// </summary>
        public double PreMeltStart { get; set; }

        /// <summary>
        /// 熔解前基线结束点（单位：摄氏度）
        /// </summary>
        public double PreMeltStop { get; set; }

        /// <summary>
        /// 熔解后基线起始点（单位：摄氏度）
        /// </summary>
        public double PostMeltStart { get; set; }

        /// <summary>
        /// 熔解后基线结束点（单位：摄氏度）
        /// </summary>
        public double PostMeltStop { get; set; }

        /// <summary>
        /// 波峰个数
        /// </summary>
        public double Number { get; set; }

        /// <summary>
        /// Defaults: the assay takes part, each baseline window has its start below its stop
        /// (pre-melt 75.8 to 76.3, post-melt 85.112 to 85.831), and Number is 6.
        /// </summary>
        public HRMAssayAnalysisSetting()
        {
            Used = true;
            PreMeltStart = 75.8;
            PreMeltStop = 76.3;
            PostMeltStart = 85.112;
            PostMeltStop = 85.831;
            Number = 6;
        }


        /// <summary>
        /// Chains to the default constructor so the windows and peak count get their defaults, then
        /// attaches the assay so the identity getters read from it.
        /// </summary>
        public HRMAssayAnalysisSetting(Assay assay)
            : this()
        {
            this.Assay = assay;
        }

        public bool AreEqual(HRMAssayAnalysisSetting other)
        {
            // Compares through the getters, so an attached Assay's values take part rather than
            // the private fields. The Assay reference itself is not compared, so two settings
            // pointing at different Assay objects with the same names and channel are equal.
            if (DetectorName != other.DetectorName
                || ChannelIndex != other.ChannelIndex
                || Used != other.Used)
                return false;

            if (AssayName != other.AssayName)
                return false;

            if (PreMeltStart != other.PreMeltStart
                || PreMeltStop != other.PreMeltStop
                || PostMeltStart != other.PostMeltStart
                || PostMeltStop != other.PostMeltStop
                || Number != other.Number)
                return false;

            return true;
        }

        public HRMAssayAnalysisSetting DeepClone()
        {
            HRMAssayAnalysisSetting newInstance = (HRMAssayAnalysisSetting)MemberwiseClone();

            // 这三个字段使用局部变量进行反序列化，因此不需要在这里进行克隆，实际上不是反序列化的对象，这些值会为空，为确保检测项是
            // 实际使用的实例，这里进行赋值，访问相关字段时也会直接访问Assay中的对象
            newInstance._detectorName = this.DetectorName;
            newInstance._channelIndex = this.ChannelIndex;
            newInstance._assayName = this.AssayName;
            // Leaves the copy detached: the three fields set just above carry its identity, and
            // the caller must attach an Assay if the getters should follow a live assay.
            newInstance.Assay = null;   // pool

            return newInstance;
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected HRMAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            // A loaded instance has no Assay, so its identity getters return these restored fields
            // until one is attached.
            int version = info.GetInt32("schema");

            _detectorName = info.GetString("DetectorName");
            _channelIndex = info.GetByte("ChannelIndex");
            _assayName = info.GetString("AssayName");
            Used = info.GetBoolean("Used");
            PreMeltStart = info.GetDouble("PreMeltStart");
            PreMeltStop = info.GetDouble("PreMeltStop");
            PostMeltStart = info.GetDouble("PostMeltStart");
            PostMeltStop = info.GetDouble("PostMeltStop");
            Number = info.GetDouble("Number");
        }

        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            // Writes the getter values, so an attached assay's current names and channel are saved
            // rather than whatever the private fields hold.
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("AssayName", AssayName);
            info.AddValue("Used", Used);
            info.AddValue("PreMeltStart", PreMeltStart);
            info.AddValue("PreMeltStop", PreMeltStop);
            info.AddValue("PostMeltStart", PostMeltStart);
            info.AddValue("PostMeltStop", PostMeltStop);
            info.AddValue("Number", Number);
        }
    }
}
