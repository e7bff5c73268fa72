namespace Welbetor.Dtm.EddlViewControl.Common
{
    using System.Linq;
    using Welbetor.Dds.Hart;

    /// <summary>
    /// Extensions method for IMenu;
    /// </summary>
    public static class IMenuExtensions
    {
        /// <summary>
        /// The method can check whether the menu has HLOCATIONRULE and VLOCATION RULE keywords(both or one)
        /// </summary>
        /// <param name="menu">Instance of IMenu</param>
        /// <returns>True including  HLOCATIONRULE or VLOCATION RULE keywords</returns>
        public static bool HasLayoutKeywords(this IMenu menu)
        {
            // A menu without items has no layout keywords.
            if (menu.items == null)
            {
                return false;
            }

            // An HFORM_EXP qualifier also counts, besides the two location-rule qualifiers.
            return menu.items.Any(e => (e.qual == QualifierType.ROWBREAK_ITEM || e.qual == QualifierType.COLUMNBREAK_ITEM || e.qual == QualifierType.INLINE_ITEM));
        }
    }
}
