/*
 * A serializable list of RunTemp samples that can thin out runs of repeated readings. Cloning and
 * equality are delegated to the CesCollection helpers.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RunTempCollection : CesCollection<RunTemp>, ICesModel<RunTempCollection>
    {
        public RunTempCollection()
        {

        }

        /// <summary>
        /// Shortens each run of consecutive samples with equal target, measured and cover
        /// temperatures to its first and last entries; Seconds is ignored. For example, A,A,A,A,B
        /// becomes A,A,B. Lists with fewer than 3 entries are left unchanged.
        /// </summary>
        public void MergeSameTemp()
        {
            if (Count < 3)
                return;
            Func<RunTemp, RunTemp, bool> tempEquals = (x, y) =>
            {
                return x.TargetTemp == y.TargetTemp && x.RealTemp == y.RealTemp && x.CoverTemp == y.CoverTemp;
            };

            int sameTempCnt = 0;
            int i = 1;
            RunTemp current = this[0];
            while (i < Count)
            {
                if (tempEquals(current, this[i]))
                {
                    sameTempCnt++;
                    // From the third equal sample on, the entry just before i is removed and i
                    // stays put, because the next item has shifted into position i.
                    if (sameTempCnt > 1)
                        RemoveAt(i - 1);
                    else
                        i++;
                }
                else
                {
                    current = this[i];
                    i++;
                    sameTempCnt = 0;
                }
            }
        }

        #region ISerializable

        protected RunTempCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion ISerializable

        public RunTempCollection DeepClone()
        {
            var dest = new RunTempCollection();
            InternalClone(dest);
            return dest;
        }

        public bool AreEqual(RunTempCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
