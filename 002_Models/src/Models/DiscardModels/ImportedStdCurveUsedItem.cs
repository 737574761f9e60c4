/*
 * Links a detector, channel and assay name to an imported curve by index, with schema-versioned
 * serialization. Every property is a string or value type, so DeepClone's member-wise copy gives
 * an independent object. AreEqual compares all four properties.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.DiscardModels;

[Serializable]
class ImportedStdCurveUsedItem : ICesModel<ImportedStdCurveUsedItem>, ISerializable
{
    /// <summary>
    /// Schema 2 added AssayName. GetObjectData always writes it, and the deserializing constructor
    /// reads it only when the stored version is above 1.
    /// </summary>
    private const int schema = 2;


    public string DetectorName
    { get; set; }

    public byte ChannelIndex
    { get; set; }

    public string AssayName
    {
        get;
        set;
    }

    public short ImportedCurveIndex
    { get; set; }


    public ImportedStdCurveUsedItem()
    {
        // Defaults to -1 rather than 0. Deserialized items take the stored value instead, since
        // that constructor does not run this one.
        this.ImportedCurveIndex = -1;
    }


    #region ICesModel<StdCurveUsed> 成员

    public bool AreEqual(ImportedStdCurveUsedItem other)
    {
        if (DetectorName != other.DetectorName ||
            ChannelIndex != other.ChannelIndex   
            || AssayName != other.AssayName
            || ImportedCurveIndex != other.ImportedCurveIndex )
        {
            return false;
        }

        return true;
    }

    public ImportedStdCurveUsedItem DeepClone()
    {
        ImportedStdCurveUsedItem clone = (ImportedStdCurveUsedItem)this.MemberwiseClone();

        return clone;
    }

    #endregion

    #region ISerializable Members

    protected ImportedStdCurveUsedItem(SerializationInfo info, StreamingContext context)
    {
        int version = info.GetInt32("schema");

        this.DetectorName = info.GetString("DetectorName");
        this.ChannelIndex = info.GetByte("ChannelIndex");
        this.ImportedCurveIndex = info.GetInt16("ImportedCurveIndex");

        // Schema 1 data lacks AssayName, which leaves it null.
        if (version > 1)
            AssayName = info.GetString("AssayName");

    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("schema", schema);

        info.AddValue("DetectorName", this.DetectorName);
        info.AddValue("ChannelIndex", this.ChannelIndex);

       info.AddValue("ImportedCurveIndex", this.ImportedCurveIndex);

       info.AddValue("AssayName", AssayName);
        
    }


    #endregion
}
