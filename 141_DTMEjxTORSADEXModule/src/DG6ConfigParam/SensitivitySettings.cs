/*
 * Defines sensitivity levels with explicit numeric codes, and a named parameter's high, medium and
 * low thresholds.
 */
namespace DTMEjxTORSADEXModule.DG6ConfigParam
{
    internal enum SensitivityType : long
    {
        Custom = 0x00,
        High = 0x01,
        Medium = 0x02,
        Low = 0x03
    }

    internal struct ThresholdData
    {
        public float fHigh;
        public float fMedium;
        public float fLow;
        public string strParNameID;
    }
}
