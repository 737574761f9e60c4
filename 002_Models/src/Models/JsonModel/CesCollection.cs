/*
 * Base collection for the model types. It adds a freeze flag: while IsFrozen is true, every
 * insert, set, remove and clear goes through CheckFrozenState and throws. InternalEquals and
 * InternalClone let subclasses build their AreEqual and DeepClone on items that implement AreEqual
 * and DeepClone themselves. Subclasses override GetObjectData and their serialization constructor
 * to use their own key instead of "Items".
 */
using PellaRa.LineGene.Commons;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CesCollection<T> : Collection<T>, ISerializable where T : class, ICesModel<T>
    {
        public CesCollection() { }

        public void Freeze()
        {
            IsFrozen = true;
        }

        public void Unfreeze()
        {
            IsFrozen = false;
        }

        public bool IsFrozen { get; private set; }

        /// <summary>
        /// Checks the frozen state once, then appends each item through base.InsertItem, which
        /// skips the per-item override check.
        /// </summary>
        public void Add(CesCollection<T> items)
        {
            CheckFrozenState();

            foreach (var item in items)
                base.InsertItem(Count, item);
        }

        protected override void InsertItem(int index, T item)
        {
            CheckFrozenState();
            base.InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            CheckFrozenState();
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            CheckFrozenState();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            CheckFrozenState();
            base.SetItem(index, item);
        }

        /// <summary>
        /// Throws a plain Exception rather than a specific type. Subclasses may override this to
        /// add more conditions.
        /// </summary>
        protected virtual void CheckFrozenState()
        {
            if (IsFrozen)
                throw new Exception("Collection has been frozen.");
        }

        /// <summary>
        /// Counts must match first. Without find, items are compared position by position. With
        /// find, find(i) supplies the counterpart for this[i], so the order can differ. If find
        /// returns null, that null is passed to the item's AreEqual.
        /// </summary>
        protected bool InternalEquals(CesCollection<T> other, Func<int, T> find = null)
        {
            if (other == null) return false;
            if (Count != other.Count) return false;

            if (find == null)
            {
                for (int i = 0; i < Count; i++)
                    if (!this[i].AreEqual(other[i])) return false;
            }
            else
            {
                for (int i = 0; i < Count; i++)
                {
                    if (!this[i].AreEqual(find(i))) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Appends a deep clone of each item to other and returns it. other must not be frozen,
        /// because each Add goes through InsertItem.
        /// </summary>
        protected CesCollection<T> InternalClone(CesCollection<T> other)
        {
            foreach (var item in this)
                other.Add(item.DeepClone());
            return other;
        }

        #region 序列化
        /// <summary>
        /// This constructor does not call the parameterless one. IsFrozen is therefore false after
        /// loading.
        /// </summary>
        protected CesCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList<T>("Items", this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("Items", this);
        }

        #endregion
    }
}
