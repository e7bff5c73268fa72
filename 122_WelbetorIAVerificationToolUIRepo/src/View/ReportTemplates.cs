/*
 * Selects report-definition templates as byte arrays taken from the Resources properties. Three
 * getters return fixed templates: the main report, the result subreport and the total-result
 * subreport. The two verification-function getters each build a table keyed by a condition struct
 * and return the value whose key equals the requested combination. Both condition structs hold
 * plain values, and their == and != operators compare every field. The lookup scans the table with
 * First and that operator, not with a dictionary key lookup. ReportView calls these getters while
 * loading the main report and its subreports, and wraps each returned array in a MemoryStream.
 */
namespace Welbetor.IA.VerificationTool.UI.Report.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Key for the enhanced verification-function templates: wiring type (remote or integral),
    /// analog-output count, pulse-output count and whether analog input is present. The shown table
    /// only covers counts 0 to 2.
    /// </summary>
    internal struct EnhancedReportConditions
    {
        public bool isRemote;
        public uint AOcount;
        public uint POcount;
        public bool hasAI;
        /// <summary>
        /// Parameters keep the field order: remote, AO count, PO count, AI flag.
        /// </summary>
        internal EnhancedReportConditions(bool remote, uint aoNum, uint poNum, bool ai)
        {
            this.isRemote = remote;
            this.AOcount = aoNum;
            this.POcount = poNum;
            this.hasAI = ai;
        }
        /// <summary>
        /// Two conditions match only when all four fields are equal; this is the test
        /// GetEnhancedVFReport applies to pick a template.
        /// </summary>
        public static bool operator ==(EnhancedReportConditions c1, EnhancedReportConditions c2)
        {
            if (c1.isRemote == c2.isRemote && c1.AOcount == c2.AOcount && c1.POcount == c2.POcount && c1.hasAI == c2.hasAI)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// The exact negation of ==: one differing field is enough to return true.
        /// </summary>
        public static bool operator !=(EnhancedReportConditions c1, EnhancedReportConditions c2)
        {
            if (c1.isRemote != c2.isRemote || c1.AOcount != c2.AOcount || c1.POcount != c2.POcount || c1.hasAI != c2.hasAI)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Defers to ValueType, so hashing is derived from the struct's field values. Dictionary
        /// uses this and Equals when the template table is initialised.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// ValueType.Equals compares field values, so two keys with the same four values count as
        /// duplicates when they are added to a Dictionary.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
    }

    /// <summary>
    /// Key for the standard verification-function templates: whether a display is installed and
    /// whether the wiring is remote.
    /// </summary>
    internal struct StandardReportConditions
    {
        public bool isRemote;

        /// <summary>
        /// True selects a Disp template and false a NoDisp template.
        /// </summary>
        public bool isDispIntall;

        /// <summary>
        /// The display flag comes first and the remote flag second, which is the reverse of the
        /// field declaration order. Both the table entries and GetStandardVFReport pass their
        /// arguments in this order.
        /// </summary>
        internal StandardReportConditions(bool disp,bool remote)
        {
            this.isRemote = remote;
            this.isDispIntall = disp;
        }

        /// <summary>
        /// Equal only when both flags match.
        /// </summary>
        public static bool operator ==(StandardReportConditions c1, StandardReportConditions c2)
        {
            if (c1.isDispIntall == c2.isDispIntall && c1.isRemote == c2.isRemote)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// True as soon as either flag differs.
        /// </summary>
        public static bool operator !=(StandardReportConditions c1, StandardReportConditions c2)
        {
            if (c1.isDispIntall != c2.isDispIntall || c1.isRemote != c2.isRemote)
            {
              
                return true;

            }
            return false;
        }

        /// <summary>
        /// ValueType hashing, derived from the two flags, is what Dictionary uses for the table
        /// keys.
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
    /// Stateless template provider; callers create a new instance each time they load a report.
    /// </summary>
    class ReportTemplates
    {
        public ReportTemplates()
        {
        }

        /// <summary>
        /// Main report definition, loaded with LoadReportDefinition.
        /// </summary>
        public byte[] GetMainReport()
        {
            return Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.ADMAGVerificationReport;
        }

        /// <summary>
        /// Loaded as the "VerificationResultReport" subreport.
        /// </summary>
        public byte[] GetResultReport()
        {
            return Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.VerificationResultReport;
        }

        /// <summary>
        /// Loaded as the "TotalResult_Report" subreport.
        /// </summary>
        public byte[] GetTotalResultReport()
        {
            return Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.TotalResult;
        }

        /// <summary>
        /// The table is rebuilt on every call. Example: dispIntall true and isRemote false give the
        /// key (true,false), which selects StandardVF_Disp_Integral.
        /// </summary>
        public byte[] GetStandardVFReport(bool dispIntall,bool isRemote)
        {
            StandardReportConditions conditions;
            // All four flag combinations are present, so any pair of bool arguments finds a match.
            Dictionary<StandardReportConditions, byte[]> standardReportDic= new Dictionary<StandardReportConditions, byte[]>()
            {
                 {new StandardReportConditions(true,false),Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.StandardVF_Disp_Integral},
                 {new StandardReportConditions(true,true),Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.StandardVF_Disp_Remote},
                 {new StandardReportConditions(false,false),Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.StandardVF_NoDisp_Integral},
                 {new StandardReportConditions(false,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.StandardVF_NoDisp_Remote}
            };
            conditions = new StandardReportConditions(dispIntall, isRemote);
            // First throws InvalidOperationException when no key matches. That cannot happen here
            // because the table is complete.
            var targetPair = standardReportDic.First(kp => kp.Key == conditions);
            return targetPair.Value;
        }
        /// <summary>
        /// Each count must be 0, 1 or 2, because the table only holds those counts. Example: remote
        /// true, aoNum 2, poNum 1 and ai false select EnhancedVF_Remote_AOtwo_POone_NoAI.
        /// </summary>
        public byte[] GetEnhancedVFReport(bool remote,uint aoNum,uint poNum,bool ai)
        {
            EnhancedReportConditions conditions;
            // There are 36 entries, one for each combination of 2 wiring types, 3 AO counts, 3 PO
            // counts and 2 AI flags. A repeated combination makes the initializer throw
            // ArgumentException when it adds the entry.
            Dictionary<EnhancedReportConditions, byte[]> reportDic = new Dictionary<EnhancedReportConditions, byte[]>()
                {
                     {new EnhancedReportConditions(false,1,0,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_NoPO_AI},
                     {new EnhancedReportConditions(false,1,0,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_NoPO_NoAI},
                     {new EnhancedReportConditions(false,1,1,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POone_AI},
                     {new EnhancedReportConditions(false,1,1,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POone_NoAI},
                     {new EnhancedReportConditions(false,1,2,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POtwo_AI},
                     {new EnhancedReportConditions(false,1,2,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOone_POtwo_NoAI},
                     {new EnhancedReportConditions(false,2,0,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_NoPO_AI},
                     {new EnhancedReportConditions(false,2,0,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_NoPO_NoAI},
                     {new EnhancedReportConditions(false,2,1,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POone_AI},
                     {new EnhancedReportConditions(false,2,1,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POone_NoAI},
                     {new EnhancedReportConditions(false,2,2,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POtwo_AI},
                     {new EnhancedReportConditions(false,2,2,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_AOtwo_POtwo_NoAI},
                     {new EnhancedReportConditions(false,0,0,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_NoPO_NoAI},
                     {new EnhancedReportConditions(false,0,0,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_NoPO_AI},
                     {new EnhancedReportConditions(false,0,1,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POone_AI},
                     {new EnhancedReportConditions(false,0,1,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POone_NoAI},
                     {new EnhancedReportConditions(false,0,2,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POtwo_AI},
                     {new EnhancedReportConditions(false,0,2,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Integral_NoAO_POtwo_NoAI},
                     {new EnhancedReportConditions(true,1,0,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_NoPO_AI},
                     {new EnhancedReportConditions(true,1,0,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_NoPO_NoAI},
                     {new EnhancedReportConditions(true,1,1,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POone_AI},
                     {new EnhancedReportConditions(true,1,1,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POone_NoAI},
                     {new EnhancedReportConditions(true,1,2,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POtwo_AI},
                     {new EnhancedReportConditions(true,1,2,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOone_POtwo_NoAI},
                     {new EnhancedReportConditions(true,2,0,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_NoPO_AI},
                     {new EnhancedReportConditions(true,2,0,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_NoPO_NoAI},
                     {new EnhancedReportConditions(true,2,1,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POone_AI},
                     {new EnhancedReportConditions(true,2,1,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POone_NoAI},
                     {new EnhancedReportConditions(true,2,2,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POtwo_AI},
                     {new EnhancedReportConditions(true,2,2,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_AOtwo_POtwo_NoAI},
                     {new EnhancedReportConditions(true,0,0,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_NoPO_NoAI},
                     {new EnhancedReportConditions(true,0,1,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POone_AI},
                     {new EnhancedReportConditions(true,0,1,false), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POone_NoAI},
                     {new EnhancedReportConditions(true,0,2,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POtwo_AI},
                     {new EnhancedReportConditions(true,0,2,false),Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_POtwo_NoAI},
                     {new EnhancedReportConditions(true,0,0,true), Welbetor.IA.VerificationTool.UI.Report.Properties.Resources.EnhancedVF_Remote_NoAO_NoPO_AI}
                };
            // The arguments are wrapped in the same struct so that the == operator can compare
            // them against each key.
            conditions = new EnhancedReportConditions(remote, aoNum, poNum, ai);
            // A count outside 0 to 2 matches no key, and First then throws
            // InvalidOperationException to the caller.
            var targetPair = reportDic.First(kp => kp.Key == conditions);

            return targetPair.Value;
        }
    }
}
