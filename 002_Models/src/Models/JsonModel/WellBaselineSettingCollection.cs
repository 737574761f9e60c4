/*
 * Holds the per-well baseline settings and looks them up by well index. It serializes under the
 * key wellSettings and uses the CesCollection helpers for cloning and equality.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class WellBaselineSettingCollection : CesCollection<WellBaselineSetting>, ICesModel<WellBaselineSettingCollection>
    {
        public WellBaselineSettingCollection()
        {
        }

        /// <summary>
        /// Returns the first setting for the well, or null when the well has none.
        /// </summary>
        public WellBaselineSetting Find(int wellIndex)
        {
            return this.Where(x => x.WellIndex == wellIndex).FirstOrDefault();
        }

        #region ISerializable 成员

        protected WellBaselineSettingCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("wellSettings", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("wellSettings", this);
        }

        #endregion

        #region ICesModel<WellBaselineSettingCollection> 成员

        public WellBaselineSettingCollection DeepClone()
        {
            WellBaselineSettingCollection clone = new WellBaselineSettingCollection();

            this.InternalClone(clone);

            return clone;
        }

        public bool AreEqual(WellBaselineSettingCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion
    }
}
