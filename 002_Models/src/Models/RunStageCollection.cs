/*
 * A serializable list of RunStage items. Cloning copies its items into a new instance and equality
 * compares positionally, both through the CesCollection helpers.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RunStageCollection : CesCollection<RunStage>, ICesModel<RunStageCollection>, ISerializable
    {
        public RunStageCollection()
            : base()
        {
        }

        #region ISerializable 成员

        protected RunStageCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        public RunStageCollection DeepClone()
        {
            var target = new RunStageCollection();
            this.InternalClone(target);
            return target;
        }


        public bool AreEqual(RunStageCollection other)
        {
            return this.InternalEquals(other);
        }
    }
}
