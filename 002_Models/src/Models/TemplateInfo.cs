/*
 * Describes a stored template: id, category, name, full path, create and update times, and a plate
 * type, with schema-versioned serialization. DeepClone copies member-wise, which yields an
 * independent object because every property is a string or value type. AreEqual returns false for
 * null and otherwise compares all seven properties. DateTime equality here goes by ticks only.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models;

[Serializable]
public class TemplateInfo : ICesModel<TemplateInfo>, ISerializable
{
    /// <summary>
    /// Schema 2 added PlateType. Raising this value needs a matching version guard in the
    /// deserializing constructor.
    /// </summary>
    private const int schema = 2;
    public int TemplateID { get; set; }
    public string TemplateCategory { get; set; }
    public string TemplateName { get; set; }
    public string TemplateFullPath { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime UpdateTime { get; set; }
    public int PlateType { get; set; }

    public TemplateInfo() {}

    #region ICloneableEx<TemplateInfo> Members

    public TemplateInfo DeepClone()
    {
        return (TemplateInfo)this.MemberwiseClone();
    }

    public bool AreEqual(TemplateInfo other)
    {
        if (other == null) return false;
        return TemplateID == other.TemplateID
            && TemplateCategory == other.TemplateCategory
            && TemplateName == other.TemplateName
            && TemplateFullPath == other.TemplateFullPath
            && CreateTime == other.CreateTime
            && UpdateTime == other.UpdateTime
            && PlateType == other.PlateType;
    }
    #endregion

    #region ISerializable Members

    protected TemplateInfo(SerializationInfo info, StreamingContext context)
    {
        int version = info.GetInt32("schema");

        TemplateID = info.GetValue<int>("TemplateID");
        TemplateCategory = info.GetValue<string>("TemplateCategory");
        TemplateName = info.GetValue<string>("TemplateName");
        TemplateFullPath = info.GetValue<string>("TemplateFullPath");
        CreateTime = info.GetValue<DateTime>("CreateTime");
        UpdateTime = info.GetValue<DateTime>("UpdateTime");
        // Schema 1 data has no PlateType entry, so the property keeps 0. GetObjectData always
        // writes it, so an item saved again is stored as schema 2.
        if (version > 1)
        {
            this.PlateType = info.GetValue<int>("PlateType");
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("schema", schema);

        info.AddValue("TemplateID", TemplateID);
        info.AddValue("TemplateCategory", TemplateCategory);
        info.AddValue("TemplateName", TemplateName);
        info.AddValue("TemplateFullPath", TemplateFullPath);
        info.AddValue("CreateTime", CreateTime);
        info.AddValue("UpdateTime", UpdateTime);
        info.AddValue("PlateType", this.PlateType);
    }
    #endregion
}
