using Welbetor.IA.Rcct.Common;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    /// <summary>
    /// Calculation type and revision of a calculation
    /// </summary>
    internal class CalculationInfo
    {
        public CalculationType Calculationtype { get; set; }

        public string Revision { get; set; }

        /// <summary>
        /// Both values are stored as given, with no check; a null revision stays null.
        /// </summary>
        public CalculationInfo(CalculationType calcType, string revision)
        {
            Calculationtype = calcType;
            Revision = revision;
        }
    }
}
