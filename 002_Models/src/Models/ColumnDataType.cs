/*
 * Enumerates the kinds of data a column can hold, numbered from 1 so that no kind is zero.
 */
using System;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 数据列类型
    /// </summary>
    public enum ColumnDataType
    {
        String=1,
        Integer=2,
        Double=3,
        DateTime=4,
        Boolean=5,
        Color=6,
        Date=7,
        Item=8
    }
}
