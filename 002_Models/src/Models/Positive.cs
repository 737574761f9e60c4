/*
 * Pairs a melt alias with a positive temperature string and round-trips them through versioned
 * serialization. Both properties are strings, so DeepClone's member-wise copy gives an independent
 * object. AreEqual returns false for null and otherwise compares the two strings ordinally.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models;

[Serializable]
public class Positive : ICesModel<Positive>, ISerializable
{
    private const int schema = 1;
    public string MeltAlias { get; set; }
    public string PositiveTemp { get; set; }

    public Positive()
    {
    }

    #region ICloneableEx<Positive> Members

    public Positive DeepClone()
    {
        return (Positive)this.MemberwiseClone();
    }

    public bool AreEqual(Positive other)
    {
        if (other == null) return false;
        return MeltAlias == other.MeltAlias && PositiveTemp == other.PositiveTemp;
    }
    #endregion

    #region ISerializable Members

    protected Positive(SerializationInfo info, StreamingContext context)
    {
        // Only schema 1 exists, so the version is read but no field depends on it yet.
        int version = info.GetInt32("schema");

        MeltAlias = info.GetValue<string>("MeltAlias");
        PositiveTemp = info.GetValue<string>("PositiveTemp");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("schema", schema);

        info.AddValue("MeltAlias", MeltAlias);
        info.AddValue("PositiveTemp", PositiveTemp);
    }
    #endregion
}
