/*
 * Serializable holder for a report's drawer, comments and date. The strings start empty and the
 * date starts unset.
 */
using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model
{
    /// <summary>
    /// Report Information
    /// </summary>
    [Serializable]
    public class ReportInformation
    {
        private string reportDrawer = string.Empty;
        private string reportComments = string.Empty;
        private DateTime? reportDate = null;


        /// <summary>
        /// Report Drawer
        /// </summary>
        public string ReportDrawer
        {
            get
            {
                return this.reportDrawer;
            }
            set
            {
                this.reportDrawer = value;
            }
        }

        public string ReportComments
        {
            get
            {
                return this.reportComments;
            }
            set
            {
                this.reportComments = value;
            }
        }

        /// <summary>
        /// The getter never returns null: while no date is stored, or after null is assigned, each
        /// read returns the current time. Two reads can therefore differ, and that time is never
        /// written back to the field.
        /// </summary>
        public DateTime? ReportDate
        {
            get
            {
                if (!this.reportDate.HasValue)
                {
                    return DateTime.Now;
                }
                return this.reportDate;
            }
            set
            {
                this.reportDate = value;
            }
        }

    }
}
