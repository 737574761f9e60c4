/*
 * Holds dyes and resolves a dye name to its channel. DyeHelper builds a fixed, frozen table of
 * known dyes mapped to channels 1 to 5. It exposes that table through UsedDyes until a different
 * collection is assigned.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class DyeCollection : CesCollection<Dye>, ICesModel<DyeCollection>, ISerializable
    {
        public DyeCollection()
            : base()
        {
        }

        /// <summary>
        /// Matches the first dye whose name is exactly equal, comparing case-sensitively. An
        /// unknown name throws KeyNotFoundException rather than returning a default channel.
        /// Example: "HEX" in the built-in table gives 2.
        /// </summary>
        public byte GetChannelByDye(string dyeName)
        {
            var dye = this.FirstOrDefault(x => x.Name == dyeName);
            if (dye == null) throw new KeyNotFoundException(dyeName);
            return dye.Channel;
        }

        #region ISerializable 成员

        protected DyeCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        public DyeCollection DeepClone()
        {
            var target = new DyeCollection();
            this.InternalClone(target);
            return target;
        }


        public bool AreEqual(DyeCollection other)
        {
            return this.InternalEquals(other);
        }

    }

    public static class DyeHelper
    {
        /// <summary>
        /// 初始化核酸染料与通道的对应关系.
        /// 强烈不推荐用户改编，可能导致数据错乱；
        /// </summary>
        static DyeHelper()
        {
            // Several dyes share a channel (FAM and SYBR both map to 1), so a channel does not
            // identify a single dye.
            DyeCollection dyeCollection = new DyeCollection();
            dyeCollection.Add(new Dye("FAM", 1));
            dyeCollection.Add(new Dye("SYBR", 1));
            dyeCollection.Add(new Dye("HEX", 2));
            dyeCollection.Add(new Dye("TET", 2));
            dyeCollection.Add(new Dye("VIC", 2));
            dyeCollection.Add(new Dye("JOE", 2));
            dyeCollection.Add(new Dye("ROX", 3));
            dyeCollection.Add(new Dye("TexRed", 3));
            dyeCollection.Add(new Dye("Cy5", 4));
            dyeCollection.Add(new Dye("Cy5.5", 5));
            dyeCollection.Freeze();  // 并冻结
            _knownDyes = dyeCollection;
        }

        private static DyeCollection _knownDyes;

        public static DyeCollection UsedDyes
        {
            get
            {
                // Assigning null to UsedDyes makes the getter fall back to the frozen built-in
                // table.
                if (_usedDyes == null) return _knownDyes;
                return _usedDyes;
            }
            set { _usedDyes = value; }
        }

        private static DyeCollection _usedDyes;
    }
}
