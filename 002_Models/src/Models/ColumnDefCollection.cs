/*
 * Typed collection of ColumnDef items that adds the ICesModel clone and equality contract on top
 * of CesCollection, handing the element work to the base class's InternalClone and InternalEquals.
 */
using System;
using System.Xml.Serialization;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ColumnDefCollection : CesCollection<ColumnDef>, ICesModel<ColumnDefCollection>, ISerializable
    {
        public ColumnDefCollection()
            : base()
        {
        }

        /// <summary>
        /// All reading is left to the base constructor, because this class stores no fields of its
        /// own.
        /// </summary>
        protected ColumnDefCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region ICesModel<ColumnDefCollection> ≥…‘±

        public ColumnDefCollection DeepClone()
        {
            ColumnDefCollection clone = new ColumnDefCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(ColumnDefCollection other)
        {
            return InternalEquals(other, null);
        }
        #endregion
    }
}
