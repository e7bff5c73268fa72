/*
 * Builds the decoded error log from the error record table and the values read from the device.
 * GetErrorRecords decodes the two run times, the current error and each stored record in table
 * order. CreateRecord and GetTotalSec both resolve value indexes through GetValue, which maps an
 * index to a symbol name via the display parameters, then looks that symbol up in the values read.
 * An index that resolves to no value gives a zero run time, a record without alarms, or an
 * interval shown as "----".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace PF_DPharp_TI
{
    /// <summary>
    /// Builds the error log from the values read: the current error is decoded with the current
    /// error table, the stored records with the record table.
    /// </summary>
    public class ErrorRecordsParser
    {
        private readonly ErrorRecordParameters parameters;
        private readonly IRecordMessageProvider messageProvider;
        /// <summary>
        /// Searched by ValueIndex to find the symbol name of a parameter; when two share an index,
        /// the first one is used.
        /// </summary>
        private readonly List<DisplayParameter> displayParameters;
        /// <summary>
        /// Keyed by symbol name (DisplayParameter.SymbolName), not by value index.
        /// </summary>
        private readonly Dictionary<string, DataValue> dataValues;

        public ErrorRecordsParser(ErrorRecordParameters parameters, IRecordMessageProvider messageProvider, List<DisplayParameter> displayParameters, Dictionary<string, DataValue> dataValues)
        {
            this.parameters = parameters;
            this.messageProvider = messageProvider;
            this.displayParameters = displayParameters;
            this.dataValues = dataValues;
        }

        public DisplayErrorRecords GetErrorRecords()
        {
            var records = new DisplayErrorRecords()
            {
                RunTime = GetTotalSec(parameters.RunTimeValueIndex),
                RunTimeLastError = GetTotalSec(parameters.RunTimeLastErrorValueIndex),
                CurrentError = CreateRecord(parameters.CurrentError, messageProvider.CurrentErrorMessageTable),
                Errors = new List<DisplayErrorRecord>()
            };
            // With no record list, Errors stays empty, so ErrorRecordCount is 0.
            if (parameters.Records != null)
            {
                foreach (var record in parameters.Records)
                {
                    records.Errors.Add(CreateRecord(record, messageProvider.RecordMessageTable));
                }
            }
            return records;
        }

        private DisplayErrorRecord CreateRecord(ErrorRecordParameter record, AlarmMessageTable table)
        {
            // Alarms starts empty so callers never see null. For a null record, IntervalTime stays
            // null as well.
            var ret = new DisplayErrorRecord() { Alarms = new List<DisplayAlarmMessage>() };
            if (record == null)
            {
                return ret;
            }
            var valueA = GetValue(record.RecordValueIndex);
            var valueB = GetValue(record.RecordBValueIndex);
            // The second half is used only together with the first: without valueA the record has
            // no alarms, even if valueB was read.
            if (valueA != null && table != null && table.Messages != null)
            {
                ret.Alarms = valueB != null
                    ? ServiceParameterConverter.ConvertErrorRecord(valueA, valueB, table)
                    : ServiceParameterConverter.ConvertErrorRecord(valueA, table);
            }
            ret.IntervalTime = new DisplayIntervalTime() { Value = GetValue(record.IntervalTimeValueIndex) };
            return ret;
        }

        private TimeSpan GetTotalSec(string valueIndex)
        {
            var value = GetValue(valueIndex);
            // An unread run time counts as zero seconds, not as an error.
            return value == null ? TimeSpan.Zero : ServiceParameterConverter.DecodeTotalSecToTimeSpan(value);
        }

        /// <summary>
        /// The value read for the parameter with this index; null for an empty index, an unknown
        /// parameter or a value that was not read.
        /// </summary>
        private ParameterData GetValue(string valueIndex)
        {
            if (string.IsNullOrEmpty(valueIndex))
            {
                return null;
            }
            var parameter = displayParameters.FirstOrDefault(p => p.ValueIndex == valueIndex);
            DataValue value;
            if (parameter == null || !dataValues.TryGetValue(parameter.SymbolName, out value) || value == null)
            {
                return null;
            }
            return new ParameterData { Value = value };
        }
    }
}
