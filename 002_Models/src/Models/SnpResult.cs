using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// SNP分析结果模型
    /// </summary>
    [Serializable]
    public class SnpResult : ICesModel<SnpResult>, ISerializable
    {
        /// <summary>
        /// 模型的序列化架构版本
        /// </summary>
        private const int schema = 1;

        private SnpWdResultCollection _wdResults;

        /// <summary>
        /// Gets the wd results.
        /// </summary>
        /// <value>The wd results.</value>
        public SnpWdResultCollection WdResults
        {
            // Creates the collection on first access. The backing field itself may still be null
            // after cloning or deserializing a null value.
            get
            {
                if (_wdResults == null)
                    _wdResults = new SnpWdResultCollection();
                return _wdResults;
            }
        }

        /// <summary>
        /// 初始化类<see cref="SnpResult"/>的新实例. 
        /// </summary>
        public SnpResult()
        {
        }

        #region 操作

        /// <summary>
        /// Clears only an existing collection, so Clear never allocates one.
        /// </summary>
        public void Clear()
        {
            if (_wdResults != null)
                _wdResults.Clear();
        }

        #endregion // 操作

        #region ISerializable 成员

        protected SnpResult(SerializationInfo info, StreamingContext context)
        {
            int readerSchema = info.GetInt32("schema");
            // readerSchema is read but no field depends on it yet. A new field needs a schema bump
            // and a guarded read here.
            this._wdResults = info.GetValue<SnpWdResultCollection>("WdResults");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            // Writes the raw field, which is null if WdResults was never accessed.
            info.AddValue("WdResults", this._wdResults);
        }
        #endregion // ISerializable 成员

        #region IDeepClone 成员

        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public SnpResult DeepClone()
        {
            // Copies the field rather than the property, so an uncreated collection stays null in
            // the clone.
            return new SnpResult()
            {
                _wdResults = CesModelHelper.DeepClone(this._wdResults),
            };
        }

        #endregion // IDeepClone成员

        #region IEquals 成员

        /// <summary>
        /// Determines whether the specified obj is equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is equals; otherwise, <c>false</c>.
        /// </returns>
        public bool AreEqual(SnpResult other)
        {
            // Compares the backing fields directly, so unlike the property, comparing never
            // creates a collection. Null values are passed to the helper as they are.
            if (!CesModelHelper.AreEqual(this._wdResults, other._wdResults)) return false;

            return true;
        }
        #endregion // IEquals 成员
    }
}
