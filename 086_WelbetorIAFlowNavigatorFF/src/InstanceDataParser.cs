namespace Welbetor.IA.FlowNavigator.FF
{
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

    /// <summary>
    /// The InstanceDataParser class handles the conversion between dataset item and instance data item values
    /// </summary>
    public class InstanceDataParser
    {
        internal static string ToDataSetFloatValue(FloatValue floatValue)
        {
            if ( floatValue == null )
            {
                // A null FloatValue is stored as "0.0", not as the "-/-" no-value marker.
                return "0.0";
            }

            // "g" formats with the current culture, matching how the read path parses floats.
            return floatValue.Value.ToString("g");
        }
    }
}
