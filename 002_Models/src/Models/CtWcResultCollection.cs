/*
 * Typed, serializable collection of CtWcResult items built on CesCollection, adding this model's
 * clone and equality members; element storage, copying, comparison and serialization are left to
 * the base class helpers it calls.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Represents a collection of ct WC Result.
    /// </summary>
    [Serializable]
    public class CtWcResultCollection : CesCollection<CtWcResult>, ICesModel<CtWcResultCollection>, ISerializable
    {
        #region 构造体

        /// <summary>
        /// Initializes a new instance of the <see cref="CtWcResultCollection"/> class.
        /// </summary>
        public CtWcResultCollection()
        {

        }
        #endregion

        #region 序列化

        protected CtWcResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion // 序列化

        #region DeepClone and Equals

        public CtWcResultCollection DeepClone()
        {
            // A fresh empty instance is created so the clone keeps this exact type, and the base
            // helper then copies the elements into it.
            CtWcResultCollection cloneObj = new CtWcResultCollection();
            this.InternalClone(cloneObj);

            return cloneObj;
        }

        public bool AreEqual(CtWcResultCollection other)
        {
            return this.InternalEquals(other);
        }

        #endregion // DeepClone and Equals
    }
}
