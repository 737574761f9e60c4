/*
 * Keeps a list of wells tied to a single plate. Any well added or replaced through InsertItem or
 * SetItem takes on the collection's current Plate, and assigning a new Plate stamps it onto every
 * well already held. Serialization reads through the base class. A clone starts with no plate.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class WellCollection : CesCollection<Well>, ICesModel<WellCollection>
    {
        public Plate Plate
        {
            get { return _plate; }
            internal set
            {
                // The wells are walked only when the reference actually changes. Assigning the
                // same plate again does nothing.
                if (_plate != value)
                {
                    _plate = value;
                    foreach (var well in this)
                        well.Plate = _plate;
                }
            }
        }

        private Plate _plate = null;

        public WellCollection()
        {
        }

        /// <summary>
        /// This runs for Add and Insert and overwrites any plate the incoming well already had.
        /// </summary>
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

        protected WellCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion

        #region ICesModel<WellCollection> 成员

        /// <summary>
        /// The new collection's plate is null, so the clone is not attached to this collection's
        /// plate.
        /// </summary>
        public WellCollection DeepClone()
        {
            WellCollection clone = new WellCollection();

            this.InternalClone(clone);

            return clone;
        }

        public bool AreEqual(WellCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion
    }
}
