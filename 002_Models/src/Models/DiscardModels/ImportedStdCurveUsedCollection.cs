/*
 * Typed, serializable collection linking a detector and channel to an imported curve, with lookup
 * by that pair. Cloning and equality defer to the base collection's InternalClone and
 * InternalEquals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.DiscardModels;

[Serializable]
class ImportedStdCurveUsedCollection : CesCollection<ImportedStdCurveUsedItem>, ICesModel<ImportedStdCurveUsedCollection>, ISerializable
{
    public ImportedStdCurveUsedCollection()
    {
    }

    #region ICesModel<StdCurve[]> 成员

    /// <summary>
    /// Returns the first item matching both detectorName and channelIndex, or null when none does.
    /// Any later duplicates are never reached.
    /// </summary>
    public ImportedStdCurveUsedItem Find(string detectorName, int channelIndex) =>
        this.FirstOrDefault<ImportedStdCurveUsedItem>(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);

    protected ImportedStdCurveUsedCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
    {

    }

    public new ImportedStdCurveUsedCollection DeepClone()
    {
        ImportedStdCurveUsedCollection clone = new ImportedStdCurveUsedCollection();
        InternalClone(clone);
            return clone;
    }

    public new bool AreEqual(ImportedStdCurveUsedCollection other)
    {
        return InternalEquals(other, null);
    }

    #endregion

}
