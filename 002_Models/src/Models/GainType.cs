/*
 * Lists the gain modes: reference, automatic or custom, starting at zero.
 */
namespace PellaRa.LineGene.Models
{
    public enum GainType
    {
        Reference = 0,   //引用
        Auto = 1,        //自动
        Custom = 2        //自定义
    }
}
