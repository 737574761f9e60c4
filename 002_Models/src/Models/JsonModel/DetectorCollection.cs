/*
 * Collection of detectors. It is stored under "detectors" and deep-cloned item by item. Equality
 * matches detectors by name rather than by position.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class DetectorCollection : CesCollection<Detector>, ICesModel<DetectorCollection>
    {
        public DetectorCollection() { }

        #region 序列化

        protected DetectorCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("detectors", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("detectors", this);
        }
        #endregion

        public DetectorCollection DeepClone()
        {
            var results = new DetectorCollection();
            InternalClone(results);
            return results;
        }

        public bool AreEqual(DetectorCollection other)
        {
            // The counts must match, and then each named detector is compared with the first
            // detector in other that has the same name. For example, [A, B] equals [B, A]. Unnamed
            // detectors are compared with the one at the same index. If no match is found, null
            // reaches Detector.AreEqual, which returns false.
            return InternalEquals(other, index =>
            {
                //通过名字查找
                if (string.IsNullOrEmpty(this[index].Name))
                    return other[index];//当this[index]是一个空结构时
                return other.FirstOrDefault(x => x.Name == this[index].Name);
            });
        }
    }
}
