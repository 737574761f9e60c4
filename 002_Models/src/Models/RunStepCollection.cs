/*
 * An ordered list of RunStep items that keeps each item's Stage pointing at the collection's
 * owning stage. This holds both when items are added or replaced and when the owner changes.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RunStepCollection : CesCollection<RunStep>, ICesModel<RunStepCollection>
    {
        RunStage _stage = null;

        public RunStage Stage
        {
            get
            {
                return _stage;
            }
            internal set
            {
                // Only a different owner triggers the walk that restamps every step.
                if (_stage != value)
                {
                    _stage = value;
                    foreach (RunStep c in this)
                        c.Stage = _stage;
                }
            }
        }

        public RunStepCollection(RunStage stage)
        {
            this._stage = stage;
        }

        public RunStepCollection()
        {

        }

        /// <summary>
        /// Stamps the item with the current owner before it enters the list; with no owner yet, the
        /// item's Stage becomes null.
        /// </summary>
        protected override void InsertItem(int index, RunStep item)
        {
            item.Stage = Stage;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, RunStep item)
        {
            item.Stage = Stage;
            base.SetItem(index, item);
        }

        #region ISerializable

        /// <summary>
        /// A loaded collection starts with no owner; RunStage sets Stage right after loading it.
        /// </summary>
        protected RunStepCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion ISerializable

        public RunStepCollection DeepClone()
        {
            var dest = new RunStepCollection();
            InternalClone(dest);
            return dest;
        }

        public bool AreEqual(RunStepCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
