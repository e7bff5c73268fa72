/*
 * Carries four report font sizes as unparsed strings; no value is checked, so null passes through.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.Report.Model
{
    public class ReportStyleDefineModel
    {
        public string NormalFontSize { get; set; }
        public string LargeFontSize { get; set; }
        public string MediumFontSize { get; set; }
        public string SmallFontSize { get; set; }
    }
}
