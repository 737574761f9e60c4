/*
 * Typed, serializable collection of imported curve items that can group items by detector and dye.
 * Cloning and equality go through the base collection's InternalClone and InternalEquals, with
 * cloning working on a fresh instance.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.DiscardModels;

[Serializable]
class ImportedStdCurveCollection : CesCollection<ImportedStdCurveItem>, ICesModel<ImportedStdCurveCollection>, ISerializable
{


    public ImportedStdCurveCollection()
    {
       
    }

    /// <summary>
    /// Returns every item whose DetectorName and DyeName both equal oneItem's, including oneItem
    /// itself if it is in the collection. Gives an empty array when nothing matches.
    /// </summary>
    public ImportedStdCurveItem[] GetWithSameAssay(ImportedStdCurveItem oneItem) => 
        this.Where<ImportedStdCurveItem>(x => x.DetectorName == oneItem.DetectorName && x.DyeName == oneItem.DyeName).ToArray<ImportedStdCurveItem>();

    #region ICesModel<StdCurveCollection> 成员

    protected ImportedStdCurveCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
    {

    }

    public new ImportedStdCurveCollection DeepClone()
    {
        ImportedStdCurveCollection clone = new ImportedStdCurveCollection();
        InternalClone(clone);
        return clone;
    }

    public new bool AreEqual(ImportedStdCurveCollection other)
    {
        return InternalEquals(other, null);
    }

    #endregion
}
