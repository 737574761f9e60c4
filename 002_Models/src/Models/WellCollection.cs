/*
 * Holds a plate's wells and keeps each well's Plate link in step with the collection's own.
 * Setting Plate updates all current wells, and inserting or replacing a well stamps the
 * collection's Plate on it.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class WellCollection : CesCollection<Well>, ICesModel<WellCollection>, ISerializable
    {
        public Plate Plate
        {
            get { return _plate; }
            internal set
            {
                // A reference equal to the current plate is ignored. Any other value relinks every
                // well, which is how Plate attaches wells after cloning or deserializing.
                if (_plate != value)
                {
                    _plate = value;
                    foreach (var item in this) item.Plate = _plate;
                }
            }
        }
        private Plate _plate = null;

        public WellCollection()
            : base()
        {
        }

        protected override void InsertItem(int index, Well item)
        {
            item.Plate = this.Plate;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Well item)
        {
            item.Plate = this.Plate;
            base.SetItem(index, item);
        }

        #region ISerializable 成员

        protected WellCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        public WellCollection DeepClone()
        {
            var target = new WellCollection();
            // The new collection has no Plate yet; Plate.DeepClone assigns one afterwards.
            this.InternalClone(target);
            return target;
        }


        public bool AreEqual(WellCollection other)
        {
            return this.InternalEquals(other);
        }
    }
}
