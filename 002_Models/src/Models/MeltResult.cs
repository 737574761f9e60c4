/*
 * Holds a melt analysis's per-assay results in one lazily created collection and gives it clear,
 * deep-clone, equality and versioned serialization. Schema 1 data carries no results, so a file of
 * that schema reloads with an empty collection on first access.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 熔解分析结果模型
    /// </summary>
    [Serializable]
    public class MeltResult : ICesModel<MeltResult>, ISerializable
    {
        /// <summary>
        /// 模型的序列化架构版本
        /// </summary>
        private const int schema = 2;

        private MeltAssayResultCollection _assayResults;

        public MeltAssayResultCollection AssayResults
        {
            get
            {
                // Created on first read, so callers never get null. The field itself can stay
                // null, and Clear, DeepClone and GetObjectData read the field directly.
                if (_assayResults == null)
                    _assayResults = new MeltAssayResultCollection();
                return _assayResults;
            }
        }

        /// <summary>
        /// 初始化类<see cref="MeltResult"/>的新实例. 
        /// </summary>
        public MeltResult()
        {

        }
        #region 操作

        public void Clear()
        {
            // Does nothing when the collection was never created, so no collection is allocated
            // just to be emptied.
            if (_assayResults != null)
                _assayResults.Clear();
        }

        #endregion // 操作

        #region IEquals and IDeepClone 成员

        /// <summary>
        /// Determines whether the specified obj is equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is equals; otherwise, <c>false</c>.
        /// </returns>
        public bool AreEqual(MeltResult other)
        {
            // Reads through the property, so neither side is passed to the helper as null; a
            // missing collection is created empty first.
            if (!CesModelHelper.AreEqual(this.AssayResults, other.AssayResults)) return false;

            return true;
        }

        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public MeltResult DeepClone()
        {
            // The initializer can set the private field because it runs inside the class.
            return new MeltResult()
            {
                _assayResults = CesModelHelper.DeepClone(this._assayResults)
            };
        }

        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected MeltResult(SerializationInfo info, StreamingContext context)
        {
            int readerSchema = info.GetInt32("schema");

            // Only schema 2 and later store AssayResults. For schema 1 the field stays null until
            // the property creates it.
            if (readerSchema > 1)
                this._assayResults = info.GetValue<MeltAssayResultCollection>("AssayResults");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("AssayResults", this._assayResults);
        }

        #endregion // ISerializable 成员
    }
}
