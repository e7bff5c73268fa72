namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// One coefficient row of the advanced report: the coefficient name and its value for each of
    /// the eight temperatures (empty text where there is none).
    /// </summary>
    public class AdvancedCoefficientsModel
    {
        public AdvancedCoefficientsModel(string header, string value1, string value2, string value3, string value4,
            string value5, string value6, string value7, string value8)
        {
            Header = header;
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            Value6 = value6;
            Value7 = value7;
            Value8 = value8;
        }

        public string Header { get; private set; }
        public string Value1 { get; private set; }
        public string Value2 { get; private set; }
        public string Value3 { get; private set; }
        public string Value4 { get; private set; }
        public string Value5 { get; private set; }
        public string Value6 { get; private set; }
        public string Value7 { get; private set; }
        public string Value8 { get; private set; }
    }
}
