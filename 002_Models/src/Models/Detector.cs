/*
 * Models a detector as a named group of assays with tube flags, plus a freezable, serializable
 * generic collection that the detector list builds on. A Detector owns an AssayCollection whose
 * Detector back-reference must point at the owning instance, and the constructor, DeepClone and
 * the deserialization constructor each set it. CesCollection<T> sends every insert, set, remove
 * and clear through a frozen-state check. It also gives derived collections positional or
 * lookup-based equality and deep cloning. DetectorCollection matches detectors by name when
 * comparing, and DetectorHelper turns a task type into a localized text.
 */
using PellaRa.LineGene.Models;
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class Detector : ICesModel<Detector>, ISerializable
    {
        #region Static Members
        #endregion

        #region Consts Members
        /// <summary>
        /// Version written by GetObjectData. The deserialization constructor reads
        /// IsEndogenousControl only when the stored version is above 1, so version 1 data leaves it
        /// false.
        /// </summary>
        private const Int32 schema = 2;
        #endregion

        #region Instance Members
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public Boolean IsSameTube { get; set; }

        public Boolean IsEndogenousControl { get; set; }

        public AssayCollection Assays { get; private set; }
        #endregion

        #region Constructors
        public Detector()
        {
            this.IsSameTube = false;
            // The assay collection keeps a back-reference to its detector, and without this
            // assignment the assays could not reach their owner.
            this.Assays = new AssayCollection();
            this.Assays.Detector = this;
        }

        public String TubeArrangement { get; set; }

        /// <summary>
        /// Counts distinct TubeName values among the assays. For example, assays in tubes A, A and
        /// B give 2, and an empty collection gives 0.
        /// </summary>
        public Int32 TubeCount
        {
            get
            {
                return this.Assays.GroupBy(a => a.TubeName).Count();
            }
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Compares Name, IsSameTube, IsEndogenousControl and the assay collections, but not
        /// TubeArrangement. A null argument yields false.
        /// </summary>
        public Boolean AreEqual(Detector other)
        {
            if (other == null)
                return false;
            if (this.Name != other.Name || IsSameTube != other.IsSameTube)
                return false;
            if (IsEndogenousControl != other.IsEndogenousControl)
                return false;
            if (!this.Assays.AreEqual(other.Assays))
                return false;
            return true;
        }


        public Detector DeepClone()
        {
            var clone = new Detector()
            {
                Name = this.Name,
                IsSameTube = this.IsSameTube,
                TubeArrangement = this.TubeArrangement,
                IsEndogenousControl = this.IsEndogenousControl,
                Assays = CesModelHelper.DeepClone(this.Assays)
            };
            // The initializer replaced the collection created by the constructor, so the cloned
            // assays must point at the clone rather than the original detector.
            clone.Assays.Detector = clone;
            return clone;
        }
        #endregion


        #region Extern Members
        protected Detector(SerializationInfo info, StreamingContext context)
        {
            var scheme = info.GetInt32("schema");

            this.Name = info.GetString("Name");
            this.IsSameTube = info.GetBoolean("IsSameTube");
            // GetString throws when the key is absent, and the arrangement then falls back to
            // "Horizontal".
            try
            {
                this.TubeArrangement = info.GetString("TubeArrangement");
            }
            catch (Exception ext)
            {
                this.TubeArrangement = "Horizontal";
            }

            this.Assays = info.GetValue<AssayCollection>("Assays");

            // Re-links the deserialized assays to this instance, as the constructor does for a new
            // detector.
            this.Assays.Detector = this;
            if (scheme > 1)
                this.IsEndogenousControl = info.GetBoolean("IsEndogenousControl");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Name", this.Name);
            info.AddValue("TubeArrangement", this.TubeArrangement);
            info.AddValue("IsSameTube", this.IsSameTube);

            info.AddValue("Assays", this.Assays);
            info.AddValue("IsEndogenousControl", this.IsEndogenousControl);
        }
        #endregion

        private String _name;

    }

    public static class DetectorHelper
    {
        public static String GetTaskName(AssayTaskType taskType)
        {
            // Builds a lookup key from the enum type name and member name, for example
            // "AssayTaskType.Standard", and passes it to the localization helper.
            return I18nHelper.GetMessage(String.Format("{0}.{1}", taskType.GetType().Name, taskType.ToString()));
        }
    }



    [Serializable]
    public class CesCollection<T> : System.Collections.ObjectModel.Collection<T>, ISerializable
        where T : class, ICesModel<T>
    {
        public CesCollection()
            : base()
        {

        }

        /// <summary>
        /// While frozen, every mutation through the Collection&lt;T&gt; overrides below, and
        /// Add(CesCollection&lt;T&gt;), throws.
        /// </summary>
        public void Freeze()
        {
            this.IsFrozen = true;
        }


        public void Unfreeze()
        {
            this.IsFrozen = false;
        }

        public Boolean IsFrozen { get; private set; }

        /// <summary>
        /// Appends the other collection's items in order. The frozen check runs once up front, and
        /// each item is then inserted at the end through the base method.
        /// </summary>
        public void Add(CesCollection<T> items)
        {
            this.CheckFrozenState();
            foreach (var item in items)
                base.InsertItem(this.Count, item);
        }

        protected override void InsertItem(int index, T item)
        {
            this.CheckFrozenState();
            base.InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            this.CheckFrozenState();
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            this.CheckFrozenState();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            this.CheckFrozenState();
            base.SetItem(index, item);
        }

        protected virtual void CheckFrozenState()
        {
            if (IsFrozen)
                throw new Exception("Collection has been frozen.");
        }

        /// <summary>
        /// Returns false for null or a different count. Without find, items are compared position
        /// by position. With find, item i is compared to whatever find(i) returns, so a null result
        /// is passed to the item's AreEqual.
        /// </summary>
        protected Boolean InternalEquals(CesCollection<T> other, Func<Int32, T> find = null)
        {
            if (other == null)
                return false;
            if (this.Count != other.Count)
                return false;

            if (find == null)
            {
                for (var i = 0; i < this.Count; i++)
                    if (!this[i].AreEqual(other[i]))
                        return false;
            }
            else
            {
                for (var i = 0; i < this.Count; i++)
                    if (!this[i].AreEqual(find(i)))
                        return false;
            }

            return true;
        }


        /// <summary>
        /// Appends a deep clone of each item to the given collection and returns it. The target
        /// goes through the normal Add path, so a frozen target throws.
        /// </summary>
        protected CesCollection<T> InternalClone(CesCollection<T> other)
        {
            foreach (var item in this)
                other.Add(item.DeepClone());
            return other;
        }

        #region Extern Members
        protected CesCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("Items", this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("Items", this);
        }
        #endregion
    }


    [Serializable]
    public class DetectorCollection : CesCollection<Detector>, ICesModel<DetectorCollection>, ISerializable
    {
        #region Constructors
        public DetectorCollection()
            : base()
        {
        }
        #endregion

        #region Extern Members
        protected DetectorCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        public DetectorCollection DeepClone()
        {
            var clone = new DetectorCollection();
            this.InternalClone(clone);
            return clone;
        }


        /// <summary>
        /// A named detector is matched by name anywhere in other, so order does not matter: [A, B]
        /// equals [B, A]. A detector with a null or empty name is compared to the one at the same
        /// index. With duplicate names, each one is compared to the first match in other.
        /// </summary>
        public Boolean AreEqual(DetectorCollection other)
        {
            return this.InternalEquals(other, (index) =>
                 {
                     if (string.IsNullOrEmpty(this[index].Name))
                         return other[index];
                     else
                         return other.FirstOrDefault(x => x.Name == this[index].Name);
                 }
            );
        }
        #endregion
    }
}
