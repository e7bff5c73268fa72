using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace PF_DPharp_TI
{
    /// <summary>
    /// The decoded error log: the current error, the stored records and the run times.
    /// </summary>
    public class DisplayErrorRecords
    {
        public DisplayErrorRecord CurrentError { get; set; }

        /// <summary>
        /// Stored records in the order of ErrorRecordParameters.Records, latest first.
        /// </summary>
        public List<DisplayErrorRecord> Errors { get; set; }

        public TimeSpan RunTime { get; set; }

        public TimeSpan RunTimeLastError { get; set; }

        /// <summary>
        /// Number of stored records that hold at least one alarm.
        /// </summary>
        public int ErrorRecordCount
        {
            get { return Errors == null ? 0 : Errors.Count(e => e.Alarms != null && e.Alarms.Count > 0); }
        }
    }

    /// <summary>
    /// One record: the alarms set in it and the interval time to the record before it.
    /// </summary>
    public class DisplayErrorRecord
    {
        public List<DisplayAlarmMessage> Alarms { get; set; }

        public DisplayIntervalTime IntervalTime { get; set; }

        /// <summary>
        /// The alarm messages of the record in table order; empty when no alarm is set.
        /// </summary>
        public List<AlarmMessage> GetOutputAlarms()
        {
            return Alarms == null ? new List<AlarmMessage>() : Alarms.Select(a => a.Message).ToList();
        }
    }

    /// <summary>
    /// Interval time word of a record (see ServiceParameterConverter.DecodeIntervalTime).
    /// </summary>
    public class DisplayIntervalTime
    {
        public ParameterData Value { get; set; }

        private bool HasValue
        {
            get { return Value != null && Value.Value != null; }
        }

        /// <summary>
        /// Interval as text, "----" without a value.
        /// </summary>
        public string GetOutput()
        {
            return HasValue ? ServiceParameterConverter.DecodeIntervalTime(Value) : "----";
        }

        /// <summary>
        /// The raw interval word with its turn-off and 8-hour bits, 0 without a value.
        /// </summary>
        public int GetTimeSpan()
        {
            return HasValue ? ServiceParameterConverter.DecodeIntervalTimeSpan(Value) : 0;
        }
    }
}
