/*
 * Selects the embedded report template, as raw bytes, for each kind of verification report. The
 * main, result and total-result templates come straight from this assembly's resources. The
 * standard and enhanced verification templates are picked from tables keyed by small condition
 * structs. GetStandardVFReport takes integral templates from this assembly and remote ones from
 * the shared report resources, while GetEnhancedVFReport uses shared templates only. Each lookup
 * rebuilds its table on every call and scans it with the structs' == operator.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.Report.Properties;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    /// <summary>
    /// Holds no state, so each method can be called independently and any number of times.
    /// </summary>
    class CAReportTemplates
    {
        internal byte[] GetMainReport()
        {
            return Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Properties.Resources.CAVerificationReport;
        }

        public byte[] GetResultReport()
        {
            return Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Properties.Resources.CAVerificationResultReport;
        }

        /// <summary>
        /// Chooses among four templates by display flag and remote flag. For example, (true, false)
        /// gives CAStandardVF_Disp_Integral, while both remote combinations use the shared
        /// StandardVF templates.
        /// </summary>
        public byte[] GetStandardVFReport( bool dispIntall , bool isRemote)
        {
            // Dictionary.Add throws ArgumentException on a repeated key. Key equality there comes
            // from the Equals and GetHashCode overrides, which defer to ValueType's field-based
            // defaults.
            Dictionary<StandardReportConditions, byte[]> reports = new Dictionary<StandardReportConditions, byte[]>();
            reports.Add(new StandardReportConditions(true, false), global::Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Properties.Resources.CAStandardVF_Disp_Integral);
            reports.Add(new StandardReportConditions(true, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.StandardVF_Disp_Remote);
            reports.Add(new StandardReportConditions(false, false), global::Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Properties.Resources.CAStandardVF_NoDisp_Integral);
            reports.Add(new StandardReportConditions(false, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.StandardVF_NoDisp_Remote);

            // The constructor takes the display flag first and the remote flag second, matching
            // the table entries above.
            StandardReportConditions cond = new StandardReportConditions(dispIntall, isRemote);
            // First compares keys with the custom == operator on both flags. All four flag
            // combinations are in the table, so this lookup finds exactly one entry.
            return reports.First(kp => kp.Key == cond).Value;

        }

        /// <summary>
        /// Chooses among 36 templates keyed by remote flag, analog output count, pulse output count
        /// and analog input flag. Each combination with aoNum and poNum from 0 to 2 appears once;
        /// for example, (false, 2, 1, true) gives EnhancedVF_Integral_AOtwo_POone_AI. A count of 3
        /// or more matches no entry, and First then throws InvalidOperationException.
        /// </summary>
        public byte[] GetEnhancedVFReport(bool remote, uint aoNum, uint poNum, bool ai)
        {
            // Unlike the standard table, every entry here comes from the shared report resources.
            // The order of the entries does not affect the result because each key occurs once.
            Dictionary<EnhancedReportConditions, byte[]> reports = new Dictionary<EnhancedReportConditions, byte[]>();
            reports.Add(new EnhancedReportConditions(false, 1, 0, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_NoPO_AI);
            reports.Add(new EnhancedReportConditions(false, 1, 0, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_NoPO_NoAI);
            reports.Add(new EnhancedReportConditions(false, 1, 1, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POone_AI);
            reports.Add(new EnhancedReportConditions(false, 1, 1, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POone_NoAI);
            reports.Add(new EnhancedReportConditions(false, 1, 2, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POtwo_AI);
            reports.Add(new EnhancedReportConditions(false, 1, 2, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POtwo_NoAI);
            reports.Add(new EnhancedReportConditions(false, 2, 0, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_NoPO_AI);
            reports.Add(new EnhancedReportConditions(false, 2, 0, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_NoPO_NoAI);
            reports.Add(new EnhancedReportConditions(false, 2, 1, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POone_AI);
            reports.Add(new EnhancedReportConditions(false, 2, 1, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POone_NoAI);
            reports.Add(new EnhancedReportConditions(false, 2, 2, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POtwo_AI);
            reports.Add(new EnhancedReportConditions(false, 2, 2, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POtwo_NoAI);
            reports.Add(new EnhancedReportConditions(false, 0, 0, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_NoPO_NoAI);
            reports.Add(new EnhancedReportConditions(false, 0, 0, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_NoPO_AI);
            reports.Add(new EnhancedReportConditions(false, 0, 1, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POone_AI);
            reports.Add(new EnhancedReportConditions(false, 0, 1, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POone_NoAI);
            reports.Add(new EnhancedReportConditions(false, 0, 2, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POtwo_AI);
            reports.Add(new EnhancedReportConditions(false, 0, 2, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POtwo_NoAI);
            reports.Add(new EnhancedReportConditions(true, 1, 0, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_NoPO_AI);
            reports.Add(new EnhancedReportConditions(true, 1, 0, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_NoPO_NoAI);
            reports.Add(new EnhancedReportConditions(true, 1, 1, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POone_AI);
            reports.Add(new EnhancedReportConditions(true, 1, 1, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POone_NoAI);
            reports.Add(new EnhancedReportConditions(true, 1, 2, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POtwo_AI);
            reports.Add(new EnhancedReportConditions(true, 1, 2, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POtwo_NoAI);
            reports.Add(new EnhancedReportConditions(true, 2, 0, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_NoPO_AI);
            reports.Add(new EnhancedReportConditions(true, 2, 0, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_NoPO_NoAI);
            reports.Add(new EnhancedReportConditions(true, 2, 1, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POone_AI);
            reports.Add(new EnhancedReportConditions(true, 2, 1, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POone_NoAI);
            reports.Add(new EnhancedReportConditions(true, 2, 2, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POtwo_AI);
            reports.Add(new EnhancedReportConditions(true, 2, 2, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POtwo_NoAI);
            reports.Add(new EnhancedReportConditions(true, 0, 0, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_NoPO_NoAI);
            reports.Add(new EnhancedReportConditions(true, 0, 1, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POone_AI);
            reports.Add(new EnhancedReportConditions(true, 0, 1, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POone_NoAI);
            reports.Add(new EnhancedReportConditions(true, 0, 2, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POtwo_AI);
            reports.Add(new EnhancedReportConditions(true, 0, 2, false), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POtwo_NoAI);
            reports.Add(new EnhancedReportConditions(true, 0, 0, true), global::Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_NoPO_AI);
            // The arguments are in the same order as in the table entries: remote, AO count, PO
            // count, AI flag.
            EnhancedReportConditions cond = new EnhancedReportConditions(remote, aoNum, poNum, ai);
            return reports.First(kp => kp.Key == cond).Value;
        }

        public byte[] GetTotalResultReport()
        {
            return Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Properties.Resources.CATotalResult;
        }
    }
    /// <summary>
    /// Lookup key for enhanced reports: a value type with public fields that is compared field by
    /// field.
    /// </summary>
    struct EnhancedReportConditions
    {
        public bool isRemote;
        public uint AOcount;
        public uint POcount;
        public bool hasAI;
        
          internal EnhancedReportConditions( bool remote, uint aoNum,uint poNum, bool ai)
             {
                 this.isRemote = remote;
                 this.AOcount = aoNum;
                 this.POcount = poNum;
                 this.hasAI = ai;
             }

          /// <summary>
          /// Two keys match only when all four fields are equal. This is the comparison the First
          /// lookup in GetEnhancedVFReport uses.
          /// </summary>
          public static bool operator ==(EnhancedReportConditions c1, EnhancedReportConditions c2) 
          {
              return c1.isRemote == c2.isRemote && c1.AOcount == c2.AOcount && c1.POcount == c2.POcount && c1.hasAI == c2.hasAI; 
          }

          /// <summary>
          /// Exact negation of ==, so any one differing field makes the keys unequal.
          /// </summary>
          public static bool operator !=(EnhancedReportConditions c1, EnhancedReportConditions c2)
          {
              return c1.isRemote != c2.isRemote || c1.AOcount != c2.AOcount || c1.POcount != c2.POcount || c1.hasAI != c2.hasAI;
          }

          /// <summary>
          /// Defers to ValueType, which keeps hashing consistent with Equals. Equals also uses the
          /// default field comparison, so Dictionary.Add can detect repeated keys.
          /// </summary>
          public override int GetHashCode()
          {
              return base.GetHashCode();
          }
          public override bool Equals(object obj)
          {
              return base.Equals(obj);
          }
    }
    /// <summary>
    /// Lookup key for standard reports, holding the remote flag and the display flag.
    /// </summary>
    struct StandardReportConditions
    {
        public bool isRemote;
        public bool isDispIntall;
        /// <summary>
        /// The parameters come display first, then remote, which is the reverse of the field
        /// declaration order. Callers must pass the display flag first.
        /// </summary>
        internal StandardReportConditions(bool disp, bool remote)
        {
            this.isRemote = remote;
            this.isDispIntall = disp;
        }

        /// <summary>
        /// Matches when both flags are equal. The First lookup in GetStandardVFReport relies on
        /// this comparison.
        /// </summary>
        public static bool operator ==(StandardReportConditions c1, StandardReportConditions c2)
        {
            return c1.isDispIntall == c2.isDispIntall && c1.isRemote == c2.isRemote;
        }

        public static bool operator !=(StandardReportConditions c1, StandardReportConditions c2)
        {
            return c1.isDispIntall != c2.isDispIntall || c1.isRemote != c2.isRemote;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
    }
}
