/*
 * Holds one settable report font string, which stays null until assigned.
 */
using System;

namespace Welbetor.IA.VerificationTool.UI.Report.Model
{
    public class ReportFontStyleModel
    {
        public String ReportFont { get; set; }

        public ReportFontStyleModel()
        {
        }
    }
}
