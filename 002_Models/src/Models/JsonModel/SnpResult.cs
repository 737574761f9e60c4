/*
 * Holds the per-well SNP results in a collection that is created on first access. Clear, AreEqual,
 * DeepClone and serialization all use the backing field directly, so a result whose collection was
 * never touched stays null through these calls instead of gaining an empty collection.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class SnpResult : ICesModel<SnpResult>
    {
        private SnpWdResultCollection _wdResults;
        private const int schema = 1;
        /// <summary>
        /// The collection is created lazily on the first read, so callers can add results without
        /// any prior setup.
        /// </summary>
        public SnpWdResultCollection WdResults
        {
            get
            {
                if (_wdResults == null)
                    _wdResults = new SnpWdResultCollection();

                return _wdResults;
            }
        }

        public SnpResult()
        {
        }

        /// <summary>
        /// Empties an existing collection but does not create one when none exists yet.
        /// </summary>
        public void Clear()
        {
            if (_wdResults != null)
                _wdResults.Clear();
        }

        #region ICesModel<SnpResult> 成员

        public bool AreEqual(SnpResult other)
        {
            if (!CesModelHelper.AreEqual(_wdResults, other._wdResults))
                return false;

            return true;
        }

        public SnpResult DeepClone()
        {
            return new SnpResult()
            {
                _wdResults = CesModelHelper.DeepClone(_wdResults)
            };
        }

        #endregion

        #region ISerializable 成员

        protected SnpResult(SerializationInfo info, StreamingContext context)
        {
            this._wdResults = info.GetValue<SnpWdResultCollection>("wdResults");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("wdResults", _wdResults);
        }

        #endregion
    }
}
