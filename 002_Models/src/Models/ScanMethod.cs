/*
 * Decides which lines are scanned: either all of them, when IsScanAll is set, or only those whose
 * bit is set in an integer mask. The mask is kept while IsScanAll is true and takes effect once
 * IsScanAll is cleared.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ScanMethod : ICesModel<ScanMethod>, ISerializable
    {
        public bool IsScanAll { get; set; }
        private int LineScanFlag { get; set; }

        /// <summary>
        /// IsScanAll overrides the mask. Otherwise line n is scanned when bit n is set; for
        /// example, lineIndex 3 checks bit 8, and a mask of 8 returns true.
        /// </summary>
        public bool IsScanLine(int lineIndex)
        {
            if (IsScanAll)
                return true;
            return (LineScanFlag & (1 << lineIndex)) > 0;
        }

        /// <summary>
        /// Sets or clears only this line's bit and leaves the other bits and IsScanAll unchanged,
        /// so the change has no effect while IsScanAll is true.
        /// </summary>
        public void SetScanLine(int lineIndex, bool isScan)
        {
            int value = 1 << lineIndex;
            if (isScan)
                LineScanFlag |= value;
            else
                LineScanFlag &= ~value;
        }

        /// <summary>
        /// A new instance scans all lines with an empty mask.
        /// </summary>
        public ScanMethod()
        {
            IsScanAll = true;
        }

        #region ICesModel会员

        const int schema = 1;

        public bool AreEqual(ScanMethod other)
        {
            return IsScanAll == other.IsScanAll
                   && LineScanFlag == other.LineScanFlag;
        }

        /// <summary>
        /// Clone
        /// </summary>
        public ScanMethod DeepClone()
        {
            // A shallow copy is enough because the whole state is a bool and an int.
            return (ScanMethod) MemberwiseClone();
        }

        protected ScanMethod(SerializationInfo info, StreamingContext context)
        {
            var ver = info.GetInt32("schema");

            IsScanAll = info.GetBoolean("IsScanAll");
            LineScanFlag = info.GetInt32("LineScanFlag");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("IsScanAll", IsScanAll);
            info.AddValue("LineScanFlag", LineScanFlag);
        }

        #endregion
    }
}
