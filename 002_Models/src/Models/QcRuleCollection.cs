/*
 * A serializable collection of QcRule built on CesCollection. It adds only typed DeepClone and
 * AreEqual, which delegate to the base class's InternalClone and InternalEquals, and
 * deserialization is left to the base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class QcRuleCollection : CesCollection<QcRule>, ICesModel<QcRuleCollection>, ISerializable
    {
        public QcRuleCollection() : base()
        {
        }

        #region Serialization support

        /// <summary>
        /// 反序列化需要的构造方法 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected QcRuleCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region CesClone ICesModel members

        public QcRuleCollection DeepClone()
        {
            // A new empty collection of this type is filled by InternalClone, so the result is a
            // separate instance.
            QcRuleCollection destColl = new QcRuleCollection();
            InternalClone(destColl);
            return destColl;
        }

        public bool AreEqual(QcRuleCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
    }
}
