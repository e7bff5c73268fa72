/*
 * Abstract renderer that turns one OutputLine into text. CreateOutputLine checks the line's
 * runtime type and forwards it to the matching abstract Create method, which a subclass such as
 * OutputLineDisplayFactory implements. The ServiceOutput given at construction is the data source
 * for every subclass. The title-style lines also receive its ParameterReadedTime.
 */
using System;
using System.Text;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public abstract class OutputLineFactory
    {
        /// <summary>
        /// Set once in the constructor and never null, so subclasses can use it without checks.
        /// </summary>
        public ServiceOutput ServiceOutput { get; private set; }

        public OutputLineFactory(ServiceOutput serviceOutput)
        {
            // A missing data source fails here at construction rather than on the first rendered
            // line.
            if (serviceOutput == null)
            {
                throw new ArgumentNullException("serviceOutput");
            }
            this.ServiceOutput = serviceOutput;
        }

        /// <summary>
        /// Each is-check is paired with an as-cast to the same type, so the cast never yields null.
        /// The branches are exclusive because every line type derives directly from OutputLine. A
        /// line that matches no branch, including a bare OutputLine, adds nothing.
        /// </summary>
        public virtual void CreateOutputLine(StringBuilder output, OutputLine line)
        {
            if (line is TitleLine)
            {
                this.CreateTitleLine(output, line as TitleLine);
            }
            else if (line is TextLine)
            {
                this.CreateTextLine(output, line as TextLine);
            }
            else if (line is ParameterTextLine)
            {
                this.CreateParameterTextLine(output, line as ParameterTextLine);
            }
            else if (line is CurrentErrorTitleTextLine)
            {
                // ParameterReadedTime is read at dispatch, so the value current when the line is
                // rendered is passed.
                this.CreateCurrentErrorTitleTextLine(output, line as CurrentErrorTitleTextLine, ServiceOutput.ParameterReadedTime);
            }
            else if (line is CurrentErrorAlarmsTextLine)
            {
                this.CreateCurrentAlarmsTextLine(output, line as CurrentErrorAlarmsTextLine);
            }
            else if (line is RecordTitleTextLine)
            {
                this.CreateRecordTitleTextLine(output, line as RecordTitleTextLine, ServiceOutput.ParameterReadedTime);
            }
            else if (line is IntervalTextLine)
            {
                this.CreateIntervalTextLine(output, line as IntervalTextLine);
            }
            else if (line is RecordAlarmsTextLine)
            {
                this.CreateRecordAlarmsTextLine(output, line as RecordAlarmsTextLine);
            }
        }
        protected abstract void CreateRecordAlarmsTextLine(StringBuilder output, RecordAlarmsTextLine recordAlarmsTextLine);
        protected abstract void CreateIntervalTextLine(StringBuilder output, IntervalTextLine intervalTextLine);
        protected abstract void CreateRecordTitleTextLine(StringBuilder output, RecordTitleTextLine recordTitleTextLine, DateTime dateTime);
       
        protected abstract void CreateCurrentAlarmsTextLine(StringBuilder output, CurrentErrorAlarmsTextLine currentErrorAlarmsTextLine);
        protected abstract void CreateCurrentErrorTitleTextLine(StringBuilder output, CurrentErrorTitleTextLine currentErrorTitleTextLine, DateTime dateTime);
       
        protected abstract void CreateParameterTextLine(StringBuilder output, ParameterTextLine parameterTextLine);
        protected abstract void CreateTextLine(StringBuilder output, TextLine textLine);
        protected abstract void CreateTitleLine(StringBuilder output, TitleLine titleLine);
      
    }
}
