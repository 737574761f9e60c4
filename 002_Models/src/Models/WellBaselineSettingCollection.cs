/*
 * Holds the per-well baseline settings and looks one up by well index. It clones and compares
 * itself through the CesCollection base helpers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class WellBaselineSettingCollection : CesCollection<WellBaselineSetting>, ICesModel<WellBaselineSettingCollection>, ISerializable
    {
        public WellBaselineSettingCollection()
            : base()
        {
        }

        /// <summary>
        /// Returns the first setting for that well index, or null when the well has none. Any later
        /// entries with the same index are ignored.
        /// </summary>
        public WellBaselineSetting Find(int wellIndex)
        {
            return this.Where(x => x.WellIndex == wellIndex).FirstOrDefault();
        }

        #region ISerializable 成员

        protected WellBaselineSettingCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        public WellBaselineSettingCollection DeepClone()
        {
            var target = new WellBaselineSettingCollection();
            this.InternalClone(target);
            return target;
        }


        public bool AreEqual(WellBaselineSettingCollection other)
        {
            return this.InternalEquals(other);
        }
    }
}
