/*
 * Keeps a serializable list of RunStage items under the key "stages". DeepClone fills a new
 * collection through InternalClone, and AreEqual compares through InternalEquals, both from
 * CesCollection.
 */
using System;
using System.Runtime.Serialization;


namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RunStageCollection : CesCollection<RunStage>, ICesModel<RunStageCollection>,ISerializable
    {
        public RunStageCollection()
        {
        }

        #region Serialization
        /// <summary>
        /// Fills this collection from the "stages" entry that GetObjectData writes, so both methods
        /// must use the same key.
        /// </summary>
        protected RunStageCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("stages", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("stages", this);
        }
        #endregion



        public RunStageCollection DeepClone()
        {
            var copy = new RunStageCollection();
            InternalClone(copy);
            return copy;
        }


        public bool AreEqual(RunStageCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
