/*
 * Holds one standard verification entry: its name, result and date-time, all kept as unvalidated
 * strings.
 */
using System;

namespace Welbetor.IA.SELVATRA.Verification.UI.Report.Model
{
    public class StandardVerificationResult
    {
        public string Name { get; set; }
        public string Result { get; set; }
        public string DateTime { get; set; }
    }
}
