/*
 * Holds per-well fluorescence intensity series, one double array for each channel and well pair,
 * in a dictionary keyed by a packed int. CreateIntensityKey packs the two indices, and
 * GetIntensities and SetIntensities both go through it, so callers never build keys themselves.
 * GetCycleCount reads an array length, AreEqual and DeepClone walk the same keys, and the
 * ISerializable pair stores the whole dictionary under the name "intensities".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class AnalysisData : ICesModel<AnalysisData>, ISerializable
    {
        private const int schema = 1;

        public Dictionary<int, double[]> Intensities { get; private set; }

        public AnalysisData()
        {
            Intensities = new Dictionary<int, double[]>();
        }

        /// <summary>
        /// Shifts the channel into the upper 16 bits and adds the well, so channel 2, well 5 gives
        /// 2 * 65536 + 5 = 131077. Keys stay distinct only while wellIndex is within 0 to 65535;
        /// channel 0, well 65536 gives the same key as channel 1, well 0.
        /// </summary>
        public int CreateIntensityKey(int channelIndex, int wellIndex)
        {
            return (channelIndex << 16) + wellIndex;
        }

        public double[] GetIntensities(int channelIndex, int wellIndex)
        {
            var key = CreateIntensityKey(channelIndex, wellIndex);
            // A missing pair returns null rather than an empty array, so callers must check for
            // null.
            if (Intensities.ContainsKey(key))
                return Intensities[key];

            return null;
        }

        public void SetIntensities(int channelIndex, int wellIndex, double[] intensities)
        {
            var key = CreateIntensityKey(channelIndex, wellIndex);
            // The indexer assignment replaces any series already stored for the pair instead of
            // throwing on a duplicate key.
            Intensities[key] = intensities;
        }

        public int GetCycleCount()
        {
            if (Intensities.Count == 0)
                return 0;

            // Takes the length of whichever array the dictionary enumerates first, so the count
            // holds only when every stored series has the same length.
            return Intensities.Values.First().Length;
        }

        public bool AreEqual(AnalysisData other)
        {
            // Equal counts plus every key of this instance being found in other means both hold
            // the same key set; a null other throws a NullReferenceException here.
            if (Intensities.Count != other.Intensities.Count)
                return false;

            foreach (var key in Intensities.Keys)
            {
                if (!other.Intensities.ContainsKey(key))
                    return false;

                if (!ArrayHelper.AreEqual(Intensities[key], other.Intensities[key]))
                    return false;
            }

            return true;
        }

        public AnalysisData DeepClone()
        {
            var item = new AnalysisData();
            foreach (var key in Intensities.Keys)
                item.Intensities.Add(key, ArrayHelper.DeepClone(Intensities[key]));
            return item;
        }

        protected AnalysisData(SerializationInfo info, StreamingContext context)
        {
            // The name must match the one GetObjectData writes, or the dictionary cannot be read
            // back.
            Intensities = info.GetValue<Dictionary<int, double[]>>("intensities");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("intensities", Intensities);
        }
    }
}
