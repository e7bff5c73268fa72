/*
 * Renders each layout line as display text, appending one or more lines to the shared
 * StringBuilder. Parameter text comes through ServiceOutput.GetParameterOutput, while alarms and
 * intervals come from ServiceOutput.DisplayErrorRecords. That property is assigned only in
 * ServiceOutput.Initialize, so Initialize must run before rendering.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class OutputLineDisplayFactory : OutputLineFactory
    {
        public OutputLineDisplayFactory(ServiceOutput serviceOutput)
            : base(serviceOutput)
        {
        }
        protected override void CreateCurrentAlarmsTextLine(StringBuilder output, CurrentErrorAlarmsTextLine currentErrorTextLine)
        {
            // Each alarm becomes one line with a leading space, its alarm number, a space and its
            // value. A null or empty list produces the single line " No Error".
            List<AlarmMessage> tmp = this.ServiceOutput.DisplayErrorRecords.CurrentError.GetOutputAlarms();
            if (tmp != null && tmp.Count > 0)
            {
                foreach (AlarmMessage a in tmp)
                {
                    output.AppendLine(string.Format(" {0} {1}", a.AlarmNo, a.RecordValue));
                }
            }
            else
            {
                output.AppendLine(" No Error");
            }
        }
        protected override void CreateRecordAlarmsTextLine(StringBuilder output, RecordAlarmsTextLine errorRecordTextLine)
        {
            // RecordIndex indexes Errors directly, and the output format matches the current-error
            // alarm list.
            List<AlarmMessage> tmp = this.ServiceOutput.DisplayErrorRecords.Errors[errorRecordTextLine.RecordIndex].GetOutputAlarms();
            if (tmp != null && tmp.Count > 0)
            {
                foreach (AlarmMessage a in tmp)
                {
                    output.AppendLine(string.Format(" {0} {1}", a.AlarmNo, a.RecordValue));
                }
            }
            else
            {
                output.AppendLine(" No Error");
            }
        }
        protected override void CreateIntervalTextLine(StringBuilder output, IntervalTextLine intervalTextLine)
        {
            string val = string.Empty;

            // For record 0 the interval is computed live as RunTime minus RunTimeLastError; other
            // records use the interval stored with that error.
            if (intervalTextLine.RecordIndex == 0)
            {
                var tmp = this.ServiceOutput.DisplayErrorRecords.RunTime - this.ServiceOutput.DisplayErrorRecords.RunTimeLastError;
                string format = "";

                // Leading zero units are dropped. With 0 days, 2 hours, 5 minutes and 9 seconds,
                // the format starts at {1} and gives "2hour 5min 9sec". Lower units still print
                // when zero, as in "1day 0hour 0min 3sec".
                if (tmp.Days > 0)
                {
                    format = "{0}day {1}hour {2}min {3}sec";
                }
                else if (tmp.Hours > 0)
                {
                    format = "{1}hour {2}min {3}sec";
                }

                else if (tmp.Minutes > 0)
                {

                    format = "{2}min {3}sec";
                }
                else
                {
                    format = "{3}sec";

                }
                val = string.Format(format, tmp.Days, tmp.Hours, tmp.Minutes, tmp.Seconds);
            }
            else
            {
                val = this.ServiceOutput.DisplayErrorRecords.Errors[intervalTextLine.RecordIndex].IntervalTime.GetOutput();
            }


            // Label and value are joined without a space, so any separator must be part of the
            // Label text.
            output.AppendLine(string.Format("{0}{1}", intervalTextLine.Label, val));
        }

        protected override void CreateRecordTitleTextLine(StringBuilder output, RecordTitleTextLine recordTextLine, DateTime time)
        {
            string val = string.Empty;
            // A blank TimeValueIndex writes the label alone, with no parameter lookup.
            if (!string.IsNullOrWhiteSpace(recordTextLine.TimeValueIndex))
            {
                val = this.ServiceOutput.GetParameterOutput(recordTextLine.TimeValueIndex);
            }
            output.AppendLine(string.Format("{0}{1}", recordTextLine.Label, val));
        }

        protected override void CreateCurrentErrorTitleTextLine(StringBuilder output, CurrentErrorTitleTextLine currentError, DateTime time)
        {
            string val = string.Empty;
            if (!string.IsNullOrWhiteSpace(currentError.TimeValueIndex))
            {
                val = this.ServiceOutput.GetParameterOutput(currentError.TimeValueIndex);
            }
            output.AppendLine(string.Format("{0}{1}", currentError.Label, val));
        }

        protected override void CreateTextLine(StringBuilder output, TextLine textLine)
        {
            output.AppendLine(textLine.Content);
        }

        protected override void CreateTitleLine(StringBuilder output, TitleLine titleLine)
        {
            // DateTime.ToString() without a format, so the timestamp text follows the current
            // culture.
            output.AppendLine(String.Format("{0} {1}", titleLine.Content, this.ServiceOutput.ParameterReadedTime.ToString()));
        }

        protected override void CreateParameterTextLine(StringBuilder output, ParameterTextLine parameterTextLine)
        {
            // A line without a VisibleOperation is always shown.
            bool visible = true;
            if (parameterTextLine.VisibleOperation != null)
            {
                visible = this.ServiceOutput.ExecuteVisibleOperation(parameterTextLine.VisibleOperation);
            }

            // A hidden parameter writes nothing, not even an empty line.
            if (visible)
            {
                string val = this.ServiceOutput.GetParameterOutput(parameterTextLine.ValueIndex);
                // Without a unit the trailing space is omitted: "Label value" rather than "Label
                // value unit".
                if (string.IsNullOrEmpty(parameterTextLine.Unit))
                {
                    output.AppendLine(String.Format("{0} {1}", parameterTextLine.Label, val));
                }
                else
                {
                    output.AppendLine(String.Format("{0} {1} {2}", parameterTextLine.Label, val, parameterTextLine.Unit));
                }
            }
        }
       



       



    }
}
