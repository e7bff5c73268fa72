/*
 * Writes a service report as CSV-style text by overriding the hooks that OutputLineFactory
 * provides for each kind of line. Each hook appends one or more lines to the shared StringBuilder.
 * Values come from the ServiceOutput given to the constructor: alarm lists and interval times from
 * DisplayErrorRecords, parameter text from GetParameterOutput, and visibility from
 * ExecuteVisibleOperation. Parameter and alarm rows are written as double-quoted, comma-separated
 * fields. Titles, intervals and plain text lines are written unquoted.
 */
using System.Text;
using Welbetor.IA.DPharpTI.Service.UI.Model;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class OutputLineCSVFactory : OutputLineFactory
    {
        public OutputLineCSVFactory(ServiceOutput serviceOutput) : base(serviceOutput)
        {
        }

        protected override void CreateCurrentAlarmsTextLine(StringBuilder output, CurrentErrorAlarmsTextLine currentErrorTextLine)
        {
            // Writes one row per active alarm, holding the quoted alarm number and record value. A
            // null or empty list yields a single " No Error" line instead.
            var errors = this.ServiceOutput.DisplayErrorRecords.CurrentError.GetOutputAlarms();
            if (errors != null && errors.Count > 0)
            {
                foreach (var error in errors)
                {
                    output.AppendLine(string.Format("\"{0}\",\"{1}\"", error.AlarmNo, error.RecordValue));
                }
            }
            else
            {
                output.AppendLine(" No Error");
            }
        }

        protected override void CreateRecordAlarmsTextLine(StringBuilder output, RecordAlarmsTextLine errorRecordTextLine)
        {
            // RecordIndex picks the stored error record, so it must lie within the Errors
            // collection. Apart from that, the output matches the current-alarm rows.
            var errors = this.ServiceOutput.DisplayErrorRecords.Errors[errorRecordTextLine.RecordIndex].GetOutputAlarms();

            if (errors != null && errors.Count > 0)
            {
                foreach (var error in errors)
                {
                    output.AppendLine(string.Format("\"{0}\",\"{1}\"", error.AlarmNo, error.RecordValue));
                }
            }
            else
            {
                output.AppendLine(" No Error");
            }
        }

        protected override void CreateIntervalTextLine(StringBuilder output, IntervalTextLine intervalTextLine)
        {
            var content = string.Empty;
            // Index 0 is the live record. Its interval is computed as the time since the last
            // error rather than read from a stored record.
            if (intervalTextLine.RecordIndex == 0)
            {
                /* get the diffrent with now and last error occured time */
                var diffTimeSpan = this.ServiceOutput.DisplayErrorRecords.RunTime - this.ServiceOutput.DisplayErrorRecords.RunTimeLastError;
                // Leading zero units are dropped: 1 h 5 min 3 s gives "1hour 5min 3sec", and 42 s
                // gives "42sec". string.Format ignores the arguments that the chosen pattern does
                // not use.
                string formatString = diffTimeSpan.Days > 0 ? "{0}day {1}hour {2}min {3}sec" : diffTimeSpan.Hours > 0 ? "{1}hour {2}min {3}sec" : diffTimeSpan.Minutes > 0 ? "{2}min {3}sec" : "{3}sec";

                content = string.Format(formatString, diffTimeSpan.Days, diffTimeSpan.Hours, diffTimeSpan.Minutes, diffTimeSpan.Seconds);
            }
            else
            {
                content = this.ServiceOutput.DisplayErrorRecords.Errors[intervalTextLine.RecordIndex].IntervalTime.GetOutput();
            }

            output.AppendLine(string.Format("{0}{1}", intervalTextLine.Label, content));
        }

        protected override void CreateRecordTitleTextLine(StringBuilder output, RecordTitleTextLine recordTextLine, System.DateTime time)
        {
            var content = string.Empty;
            // A blank TimeValueIndex leaves only the label on the line.
            if (!string.IsNullOrWhiteSpace(recordTextLine.TimeValueIndex))
            {
                content = this.ServiceOutput.GetParameterOutput(recordTextLine.TimeValueIndex);
            }

            output.AppendLine(string.Format("{0}{1}", recordTextLine.Label, content));
        }

        protected override void CreateCurrentErrorTitleTextLine(StringBuilder output, CurrentErrorTitleTextLine currentError, System.DateTime time)
        {
            var content = string.Empty;
            if (!string.IsNullOrWhiteSpace(currentError.TimeValueIndex))
            {
                content = this.ServiceOutput.GetParameterOutput(currentError.TimeValueIndex);
            }

            output.AppendLine(string.Format("{0}{1}", currentError.Label, content));
        }

        protected override void CreateTextLine(StringBuilder output, TextLine textLine)
        {
            output.AppendLine(textLine.Content);
        }

        protected override void CreateTitleLine(StringBuilder output, TitleLine titleLine)
        {
            // The title text is followed by a space and the time the parameters were read.
            output.AppendLine(string.Format("{0} {1}", titleLine.Content, this.ServiceOutput.ParameterReadedTime.ToString()));
        }

        protected override void CreateParameterTextLine(StringBuilder output, ParameterTextLine parameterTextLine)
        {
            bool bVisible = true;
            // A line without a visibility rule is always written. A line with a rule is skipped
            // entirely when the rule evaluates to false.
            if (parameterTextLine.VisibleOperation != null)
            {
                bVisible = this.ServiceOutput.ExecuteVisibleOperation(parameterTextLine.VisibleOperation);
            }

            if (bVisible == true)
            {
                var content = this.ServiceOutput.GetParameterOutput(parameterTextLine.ValueIndex);

                /* combine the label , content and unit together */
                if (string.IsNullOrEmpty(parameterTextLine.Unit))
                {
                    // The label is trimmed, but content and unit are inserted as they are. The
                    // unit column is added only when a unit is set, so a row has either two or
                    // three fields.
                    output.AppendLine(string.Format("\"{0}\",\"{1}\"", parameterTextLine.Label.Trim(), content));
                }
                else
                {
                    output.AppendLine(string.Format("\"{0}\",\"{1}\",\"{2}\"", parameterTextLine.Label.Trim(), content, parameterTextLine.Unit));
                }
            }
        }
    }
}
