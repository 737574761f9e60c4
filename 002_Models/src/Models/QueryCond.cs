/*
 * Holds one query condition made of a name, an operator string and a value of any type,
 * serializable with a schema number. AreEqual uses object.Equals on Value. Boxed numbers of
 * different types, such as 1 and 1L, therefore count as different.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models;

[Serializable]
public class QueryCond : ICesModel<QueryCond>, ISerializable
{
    private const int schema = 1;
    public string Name { get; set; }

    public string Operator { get; set; }

    public object Value { get; set; }

    public QueryCond()
    {
    }

    #region ICloneableEx<QueryCond> Members

    public QueryCond DeepClone()
    {
        // MemberwiseClone copies the Value reference, so the clone and the original refer to the
        // same Value object.
        return (QueryCond)this.MemberwiseClone();
    }

    public bool AreEqual(QueryCond other)
    {
        if (other == null) return false;
        return Name == other.Name
            && Operator == other.Operator
            && Equals(Value, other.Value);
    }
    #endregion

    #region ISerializable Members

    protected QueryCond(SerializationInfo info, StreamingContext context)
    {
        int version = info.GetInt32("schema");

        this.Name = info.GetValue<string>("Name");
        this.Operator = info.GetValue<string>("Operator");
        this.Value = info.GetValue<object>("Value");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("schema", schema);

        info.AddValue("Name", this.Name);
        info.AddValue("Operator", this.Operator);
        info.AddValue("Value", this.Value);
    }
    #endregion
}
