/*
 * Holds two alarm message tables, one for recorded errors and one for the current error, and
 * flattens either into a dictionary keyed by numeric record code. Each Get...Dic call rebuilds its
 * dictionary from the current table, stores it in a field and returns it. A table replaced through
 * its setter is therefore picked up on the next call.
 */
using System.Collections.Generic;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class RecordMessageProvider : IRecordMessageProvider
    {
        private AlarmMessageTable recordMessageTable = new AlarmMessageTable();
        private AlarmMessageTable currentErrorMessageTable = new AlarmMessageTable();

        public AlarmMessageTable RecordMessageTable
        {
            get { return recordMessageTable; }
            set { recordMessageTable = value; }
        }
        
        private Dictionary<ulong, string> recordMessageDic;

        public Dictionary<ulong, string> GetAlarmMessagesDic()
        {
            recordMessageDic = new Dictionary<ulong, string>();

            foreach (var alarms in RecordMessageTable.Messages)
            {
                foreach (var v in alarms.RecordMessage)
                {
                    // Dictionary.Add throws ArgumentException when the same RecordCodeUlong
                    // appears twice across all message groups, so codes must be unique within the
                    // table.
                    recordMessageDic.Add(v.RecordCodeUlong, v.RecordValue);
                }
            }
            return recordMessageDic;
        }





        public AlarmMessageTable CurrentErrorMessageTable
        {
            get { return currentErrorMessageTable; }
            set { currentErrorMessageTable = value; }
        }

        private Dictionary<ulong, string> currentErrorMessageDic;

        public Dictionary<ulong, string> GetCurrentErrorMessageDic()
        {
            // Same flattening as GetAlarmMessagesDic, with the same uniqueness rule for record
            // codes.
            currentErrorMessageDic = new Dictionary<ulong, string>();

            foreach (var alarms in CurrentErrorMessageTable.Messages)
            {
                foreach (var v in alarms.RecordMessage)
                {
                    currentErrorMessageDic.Add(v.RecordCodeUlong, v.RecordValue);
                }
            }
            return currentErrorMessageDic;
        }

     
    }
}
