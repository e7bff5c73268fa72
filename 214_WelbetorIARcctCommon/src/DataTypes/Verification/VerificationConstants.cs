/*
 * Symbol IDs for verification result and trend data, kept as static readonly strings.
 */
namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    public static class VerificationConstants
    {
        public static readonly string VFResultData_SymbolId = "Verifi_ResultData_1.0";

        public static readonly string TrendData_SymbolId = "Verifi_TrendData_1.0";
    }
}
