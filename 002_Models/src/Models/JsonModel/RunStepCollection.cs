/*
 * Holds the ordered steps of one run stage and keeps each step's Stage back-reference pointing at
 * the collection's stage. Inserting or replacing a step, or changing Stage, reassigns that
 * reference. The steps are serialized under the "steps" key, and cloning and comparison go through
 * the base collection helpers.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RunStepCollection : CesCollection<RunStep>, ICesModel<RunStepCollection>, ISerializable
    {
        private RunStage _stage = null;

        public RunStage Stage { 
            get{
                return _stage;                
            }
            internal set
            {
                // Compares references, so assigning the same stage again skips the walk; a
                // different stage is copied into every step already held.
                if ((object)_stage != (object)value)
                {
                    _stage = value;
                    foreach (var step in this)
                        step.Stage = _stage;
                }
            }
        }

        /// <summary>
        /// Sets the field directly rather than through Stage, which is enough here because the
        /// collection is still empty.
        /// </summary>
        public RunStepCollection(RunStage stage)
        {
            _stage = stage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RunStepCollection"/> class.
        /// </summary>
        public RunStepCollection()
        {
        }


        #region Collection<RunStep> Memebers
        /// <summary>
        /// Stamping each step before it is stored keeps every contained step's Stage equal to the
        /// collection's, even while Stage is null.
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
        #endregion

        #region Serialize relative

        protected RunStepCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList<RunStep>("steps", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("steps", this);
        }

        #endregion

        #region ICesModel<RunStepCollection> Memebers

        public RunStepCollection DeepClone()
        {
            RunStepCollection clonedCollection = new RunStepCollection();
            this.InternalClone(clonedCollection);
            return clonedCollection;
        }

        public bool AreEqual(RunStepCollection other)
        {
            return this.InternalEquals(other, null);
        }

        #endregion
    }
}
