/*
 * Keeps a list of Assay items that all share one Detector. When the collection's Detector changes,
 * or an item is inserted or replaced, that Detector is copied onto the item, so no member keeps a
 * different one. Cloning and equality go through the CesCollection base helpers, and equality
 * matches items by dye, name, tube and remark rather than by position.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class AssayCollection : CesCollection<Assay>, ICesModel<AssayCollection>, ISerializable
    {
        private Detector _detector = null;
        public AssayCollection()
            : base()
        {
        }

        public Detector Detector
        {
            get { return this._detector; }
            // Internal setter. Assigning the same reference does nothing; any other value is
            // written onto every current item.
            internal set
            {
                if (this._detector != value)
                {
                    this._detector = value;
                    foreach (var item in this)
                        item.Detector = this._detector;
                }
            }
        }

        protected override void InsertItem(int index, Assay item)
        {
            item.Detector = this.Detector;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Assay item)
        {
            item.Detector = this.Detector;
            base.SetItem(index, item);
        }

        #region ISerializable 成员

        protected AssayCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        public AssayCollection DeepClone()
        {
            var target = new AssayCollection();
            this.InternalClone(target);
            return target;
        }


        public bool AreEqual(AssayCollection other)
        {
            // For index i, the selector returns the first item of other whose DyeName, Name,
            // TubeName and Remark all equal those of this[i], wherever it sits, or null if none
            // match.
            return InternalEquals(other, index => other.FirstOrDefault(x => x.DyeName == this[index].DyeName && x.Name == this[index].Name && x.TubeName == this[index].TubeName && x.Remark == this[index].Remark));

        }
    }
}
