/*
 * Wraps a deleted flag and a list of query conditions, with versioned serialization. DeepClone and
 * AreEqual walk the list element by element through CesModelHelper rather than sharing the list or
 * comparing it by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models;

[Serializable]
public class UpperExperQueryCond : ICesModel<UpperExperQueryCond>, ISerializable
{
    private const int schema = 1;

    public bool isDeleted { get; set; }
    public List<QueryCond> queryConds { get; set; }

    public UpperExperQueryCond()
    {


    }
    #region ICesModel<UpperExperQueryCond> Members

    public UpperExperQueryCond DeepClone()
    {
        var copy = (UpperExperQueryCond)this.MemberwiseClone();
        // A null list stays null. Otherwise each condition is cloned into a new list in the same
        // order.
        copy.queryConds = queryConds?.ConvertAll(x => CesModelHelper.DeepClone(x));
        return copy;
    }

    public bool AreEqual(UpperExperQueryCond other)
    {
        if (other == null) return false;
        // The lists are equal when both are the same reference, including both null. They are also
        // equal when both are non-null with the same count and pairwise-equal items in order. One
        // null and one not is unequal.
        return isDeleted == other.isDeleted &&
            (queryConds == other.queryConds || queryConds != null && other.queryConds != null
                && queryConds.Count == other.queryConds.Count
                && queryConds.Zip(other.queryConds, (x, y) => CesModelHelper.AreEqual(x, y)).All(x => x));
    }
    #endregion

    #region ISerializable Members

    protected UpperExperQueryCond(SerializationInfo info, StreamingContext context)
    {
        int version = info.GetInt32("schema");

        isDeleted = info.GetValue<bool>("isDeleted");
        queryConds = info.GetValue<List<QueryCond>>("queryConds");

    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("schema", schema);

        info.AddValue("isDeleted", this.isDeleted);
        info.AddValue("queryConds", this.queryConds);
    }
    #endregion
}
