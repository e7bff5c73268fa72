/*
 * Describes one displayed device parameter: its label, the variable it is read from, and how its
 * raw value is decoded. Format selects the decoder in ServiceParameterConverter.Convert, and
 * StringFormat is passed to the float and date decoders. ParameterValue and Index are not set by
 * the constructor and must be assigned afterwards.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class ServiceParameter
    {
        public ServiceParameter(string label, string variableName, string format, string stringFormat = "", IRecordMessageProvider RecordMessageProvider = null)
        {
            this.Label = label;
            this.Format = format;
            this.VariableName = variableName;
            this.StringFormat = stringFormat;
            this.RecordMessageProvider = RecordMessageProvider;
        }
        public IRecordMessageProvider RecordMessageProvider { get; set; }
        public string Label { get; set; }
        public string Index { get; set; }
        public string Format { get; set; }
        public string StringFormat { get; set; }
        public string VariableName { get; set; }
        public ParameterData ParameterValue { get; set; }
    }
}
