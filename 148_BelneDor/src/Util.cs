namespace BelneDor
{
    /// <summary>
    /// Builds the string IDs under which CXMLReader stores a parameter's tooltip and the
    /// caption and tooltip of each enumeration value in the translation table of a language.
    /// A label is stored under the parameter's NameID itself, so every ID here differs from it.
    /// </summary>
    public class Util
    {
        public static string GetToolTipStrID(string nameID)
        {
            return nameID + "_TOOLTIP";
        }

        public static string GetEnumCaptionStrID(string nameID, long lValue)
        {
            return nameID + "_ENUM_" + lValue;
        }

        public static string GetEnumToolTipStrID(string nameID, long lValue)
        {
            return GetEnumCaptionStrID(nameID, lValue) + "_TOOLTIP";
        }
    }
}
