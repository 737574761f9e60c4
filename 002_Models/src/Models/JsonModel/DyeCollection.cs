/*
 * A list of dyes with a name-to-channel lookup. Cloning, equality and the "dyes" serialization key
 * follow the same CesCollection pattern as the other collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class DyeCollection : CesCollection<Dye>, ICesModel<DyeCollection>
    {
        public DyeCollection()
        {
        }

        /// <summary>
        /// Uses the first dye whose name matches exactly. It throws KeyNotFoundException carrying
        /// the name when none matches, so callers never get a default channel.
        /// </summary>
        public byte GetChannelByDye(string dyeName)
        {
            Dye dye = this.FirstOrDefault(x => x.Name == dyeName);
            if (dye == null)
                throw new KeyNotFoundException(dyeName);
            return dye.Channel;
        }

        protected DyeCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("dyes", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("dyes", this);
        }

        #region ICesModel<DyeCollection> Members

        public DyeCollection DeepClone()
        {
            var clone = new DyeCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(DyeCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
    }
}
