using System;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    /// <summary>
    /// Converts between the screen's prognosis enums (with display labels) and the enums the
    /// maintenance messages carry. The members have the same names but not always the same
    /// numbers (NOT_Selected of the select types), so the conversion goes by name.
    /// </summary>
    public static class MessageEnumExtensions
    {
        public static PrognosisSelectTypes ToUIType(this Datatypes.PrognosisSelectTypes value)
        {
            return (PrognosisSelectTypes)Enum.Parse(typeof(PrognosisSelectTypes), value.ToString());
        }

        public static Datatypes.PrognosisSelectTypes ToMessageType(this PrognosisSelectTypes value)
        {
            return (Datatypes.PrognosisSelectTypes)Enum.Parse(typeof(Datatypes.PrognosisSelectTypes), value.ToString());
        }

        public static PrognosisTypeTypes ToUIType(this Datatypes.PrognosisTypeTypes value)
        {
            return (PrognosisTypeTypes)Enum.Parse(typeof(PrognosisTypeTypes), value.ToString());
        }

        public static Datatypes.PrognosisTypeTypes ToMessageType(this PrognosisTypeTypes value)
        {
            return (Datatypes.PrognosisTypeTypes)Enum.Parse(typeof(Datatypes.PrognosisTypeTypes), value.ToString());
        }
    }
}
