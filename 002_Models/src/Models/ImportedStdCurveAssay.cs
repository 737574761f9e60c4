/*
 * Holds the imported standard curves for one assay together with its id, detector, dye and assay
 * names. The curve collection is created by the constructor and can only be replaced inside the
 * class, which DeepClone and deserialization do. Equality compares the four identity values and
 * then the curves. DeepClone makes a memberwise copy and gives it its own curve collection.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 对应一个检测项的标准曲线数据
    /// </summary>
    [Serializable]
    public class ImportedStdCurveAssay : ICesModel<ImportedStdCurveAssay>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// 检测变量ID号
        /// </summary>
        public short AssayId { get; set; }

        /// <summary>
        /// 检测通道名
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 染料名
        /// </summary>
        public string DyeName { get; set; }

        /// <summary>
        /// 检测方法名
        /// </summary>
        public string AssayName { get; set; }

        /// <summary>
        /// 标准曲线集合
        /// </summary>
        public ImportedStdCurveCollection Curves { get; private set; }

        public ImportedStdCurveAssay()
        {
            // A new instance always has a Curves collection; AreEqual and DeepClone depend on this
            // because they call its methods directly.
            Curves = new ImportedStdCurveCollection();
        }

        public bool AreEqual(ImportedStdCurveAssay other)
        {
            if (AssayId != other.AssayId || DetectorName != other.DetectorName ||
                DyeName != other.DyeName || AssayName !=other.AssayName)
                    return false;

            // Calls the collection's AreEqual directly, so both instances need a Curves collection
            // for this comparison.
            if (!Curves.AreEqual(other.Curves))
                return false;

            return true;
        }

        public ImportedStdCurveAssay DeepClone()
        {
            ImportedStdCurveAssay newInstance = (ImportedStdCurveAssay)MemberwiseClone();
            newInstance.Curves = Curves.DeepClone();
            return newInstance;
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected ImportedStdCurveAssay(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            AssayId = info.GetInt16("AssayId");
            DetectorName = info.GetString("DetectorName");
            DyeName = info.GetString("DyeName");
            AssayName = info.GetString("AssayName");
            // Replaces the collection with the one stored in the stream. Key names here must match
            // those written by GetObjectData.
            Curves = info.GetValue<ImportedStdCurveCollection>("Curves");
        }

        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("AssayId", AssayId);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("DyeName", DyeName);
            info.AddValue("AssayName", AssayName);
            info.AddValue("Curves", Curves);
        }
    }
}
