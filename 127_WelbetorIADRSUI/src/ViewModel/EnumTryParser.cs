using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel
{
    // This helper supports parsing enumeration values without throwing exceptions.
    class EnumTryParser
    {
        // the default Enum.TryParse() method is supported from .NET 4.
        public static bool TryParse<TEnum>(string valueString, out TEnum value)
        {
            try
            {
                value = (TEnum)System.Enum.Parse(typeof(TEnum), valueString);
                return true;
            }
            catch (System.ArgumentNullException)
            {
            }
            catch (System.ArgumentException)
            {
            }
            value = default(TEnum);
            return false;
        }
    }
}
