using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.EJX910.Service.Datatypes.Parameter
{
    /// <summary>
    /// One service parameter: the label shown, the device variable name it is read under, how its
    /// raw bytes are decoded (Format, StringFormat) and the value last read.
    /// </summary>
    public class ServiceParameter
    {
        public ServiceParameter(string label, string variableName, DisplayFormats format, string stringFormat = "")
        {
            this.Label = label;
            this.VariableName = variableName;
            this.Format = format;
            this.StringFormat = stringFormat;
        }

        public string Label { get; set; }

        /// <summary>
        /// Not set by the constructor; coefficient rows assign it ("K0".."K5", "01".."20").
        /// </summary>
        public string Index { get; set; }

        public string VariableName { get; set; }

        public DisplayFormats Format { get; set; }

        public string StringFormat { get; set; }

        public ParameterData ParameterValue { get; set; }
    }
}
