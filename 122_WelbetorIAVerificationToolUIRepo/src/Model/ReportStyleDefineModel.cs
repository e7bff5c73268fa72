/*
 * Holds four mutable font-size strings; unset ones stay null, since there are no defaults or
 * checks.
 */
namespace Welbetor.IA.VerificationTool.UI.Report.Model
{
    public class ReportStyleDefineModel
    {
        public string NormalFontSize { get; set; }
        public string LargeFontSize { get; set; }
        public string MediumFontSize { get; set; }
        public string SmallFontSize { get; set; }
    }
}
