/*
 * Resource keys for localised messages, each value equal to its constant's name.
 */
namespace LineGene.Localization
{
    public static class I18nKeys
    {
        public const string ColumnLocalizedNameDuplicateA = "ColumnLocalizedNameDuplicateA";
    }
}
