/*
 * Holds one imported curve record: identity fields, a concentration, an intensity series and
 * baseline settings, with schema-versioned custom serialization. GetObjectData always writes
 * schema 3 with every field. The deserializing constructor reads later fields only when the stored
 * schema is high enough, so older data still loads. DeepClone copies members, then reassigns
 * Intensities so the clone holds its own array.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.DiscardModels;

[Serializable]
class ImportedStdCurveItem : ICesModel<ImportedStdCurveItem>, ISerializable
{
    /// <summary>
    /// Version written with every serialized item. Raise it when adding a field, and guard the new
    /// read in the deserializing constructor with a matching version check.
    /// </summary>
    private const int schema = 3;


    public short Index
    {
        get;
        set;
    }

    public string DetectorName
    {
        get;
        set;
    }

    public string DyeName
    {
        get;
        set;
    }



    public double Concentration
    {
        get;set;
    }

    public string AssayName
    {
        get; set;
    }

    public double[] Intensities
    {
        get;
        set;
    }


    public short BaselineStart
    {
        get;
        set;
    }

    public short BaselineEnd
    {
        get;
        set;
    }

    public double BaselineGradient
    {
        get;
        set;
    }


    #region constructor

    /// <summary>
    /// Sets baseline defaults of 3 and 15 with zero gradient. The name and data fields stay null
    /// and Concentration stays 0.
    /// </summary>
    public ImportedStdCurveItem(short index)
    {
        this.Index = index;
        this.BaselineStart = 3;
        this.BaselineEnd = 15;
        this.BaselineGradient = 0;
    }




    #endregion



    #region ICesModel<StdItem> 成员

    public bool AreEqual(ImportedStdCurveItem other)
    {
        // Scalar fields are compared first, so a mismatch returns before the arrays are compared.
        // Concentration and BaselineGradient use exact double equality.
        if (DetectorName != other.DetectorName || DyeName != other.DyeName
            || AssayName != other.AssayName || Concentration != other.Concentration || Index != other.Index || BaselineStart != other.BaselineStart || BaselineEnd != other.BaselineEnd || BaselineGradient !=other.BaselineGradient)
        {
            return false;
        }

        if (!ArrayHelper.AreEqual(Intensities, other.Intensities))
        {
            return false;
        }

        return true;
    }

    public ImportedStdCurveItem DeepClone()
    {
        // MemberwiseClone leaves the clone pointing at the same Intensities array, so that array
        // is reassigned from ArrayHelper.DeepClone.
        ImportedStdCurveItem clone = (ImportedStdCurveItem)this.MemberwiseClone();

        clone.Intensities = ArrayHelper.DeepClone(this.Intensities);

        return clone;
    }

    #endregion

    #region ISerializable Members

    protected ImportedStdCurveItem(SerializationInfo info, StreamingContext context)
    {
        int version = info.GetInt32("schema");

        this.DetectorName = info.GetString("DetectorName");
        this.DyeName = info.GetString("DyeName");
        this.AssayName = info.GetString("AssayName");

        this.Index = info.GetInt16("Index");
        this.Concentration = info.GetDouble("Concentration");

        this.Intensities = info.GetValue<double[]>("Intensities");

        // Schema 1 data has no baseline range, so the same 3 and 15 defaults as the public
        // constructor are applied. A stored gradient exists only from schema 3; for older data
        // BaselineGradient stays 0.
        if (version > 1)
        {
            this.BaselineStart = info.GetInt16("BaselineStart");
            this.BaselineEnd = info.GetInt16("BaselineEnd");
        }
        else
        {
            this.BaselineStart = 3;
            this.BaselineEnd = 15;
        }
        if (version > 2)
            BaselineGradient = info.GetDouble("BaselineGradient");
    }

    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue("schema", schema);

        info.AddValue("DetectorName", this.DetectorName);
        info.AddValue("DyeName", this.DyeName);
        info.AddValue("AssayName", this.AssayName);

        info.AddValue("Index", this.Index);
        info.AddValue("Concentration", this.Concentration);

        info.AddValue("Intensities", this.Intensities);

        info.AddValue("BaselineStart", this.BaselineStart);
        info.AddValue("BaselineEnd", this.BaselineEnd);

        info.AddValue("BaselineGradient", this.BaselineGradient);
    }


    #endregion
}
