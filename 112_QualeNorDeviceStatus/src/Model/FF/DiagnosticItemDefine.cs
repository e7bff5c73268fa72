/*
 * Describes one diagnostic bit: the status value it tests (by name), the Mask applied to that
 * value's number, its texts, and a Category that defaults to Warn.
 */
using System;

namespace QualeNor.DeviceStatus.Model.FF
{
    public class DiagnosticItemDefine
    {
        public DiagnosticItemDefine(string statuValueName, UInt32 mask, string label, string alarm, string help, Category category = Category.Warn)
        {
            StatusValueName = statuValueName;
            Mask = mask;
            Label = label;
            Alarm = alarm;
            Help = help;
            this.Category = category;
        }
        public UInt32 Mask { get; set; }
        public String Label { get; set; }
        public String Alarm { get; set; }
        public String Help { get; set; }
        /// <summary>
        /// Error makes FFDiagnosticItem report Status.Error when the masked bits are set; any other
        /// category reports Warn.
        /// </summary>
        public Category Category { get; set; }
        public String StatusValueName { get; set; }
    }
}
