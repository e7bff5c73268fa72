/*
 * Turns item value data into report rows of label, value text and unit, and groups those rows
 * under a title. A row's value comes either from a conversion helper or, for status items, from
 * testing a bit mask against the item's raw bytes. The set's constructors decide which rows to
 * build: every entry of a value dictionary, entries looked up through a symbol map, or status
 * items whose symbol is present in the data.
 */
using System;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor;

namespace DeviceDtm.Dtm
{
    public class ReportData
    {
        public ReportData(ItemValueDataSet data)
        {
            label = data.Label;
            value = YReporting.ConvertStrEachType(data);
            unit = data.Unit;
        }

        /// <summary>
        /// Only this constructor records symName, and the other two leave it null.
        /// </summary>
        public ReportData(ItemValueDataSet data, string key)
        {
            label = data.Label;
            value = YReporting.ConvertStrEachType(data);
            unit = data.Unit;
            symName = key;
        }

        public ReportData(StatusItem statusItem,ItemValueDataSet data)
        {
            label = statusItem.Label;
            //変数の型サイズをバイト配列に設定
            uint size_int = data.TypeSize - 1;
            // Rounds the type size up to a multiple of four: a size of 2 gives (1/4+1)*4 = 4, a
            // size of 4 gives 4, and a size of 5 gives (4/4+1)*4 = 8.
            size_int = (size_int / 4 + 1) * 4;
            byte[] tempByte = new byte[data.TypeSize];
            Array.Copy(data.Byte, 0, tempByte, 0, data.TypeSize);
            // Resizing pads the copied bytes with zeros, so a 2-byte value becomes four bytes that
            // BitConverter can read.
            Array.Resize(ref tempByte, (int)size_int);

            // Only the first four bytes are read, in the machine's byte order, and any set bit
            // shared with Mask yields "1".
            uint d = BitConverter.ToUInt32(tempByte, 0);
            
            value = ((statusItem.Mask & d) == 0) ? "0" : "1";
            unit = "";
        }

        public string label
        {
            get; set;
        }
        public string value
        {
            get; set;
        }
        public string unit
        {
            get; set;
        }
        public string symName
        {
            get; set;
        }
    }

    public class ReportDataSet
    {
        public ReportDataSet()
        {
            DataList = new List<ReportData>();
        }

        public ReportDataSet(string title, Dictionary<string, ItemValueDataSet> dataSet)
        {
            this.title = title;
            DataList = new List<ReportData>();
            foreach (var item in dataSet)
            {
                ReportData data = new ReportData(item.Value, item.Key);
                DataList.Add(data);
            }
        }

        /// <summary>
        /// Walks the map's values in enumeration order and skips any name that has no data entry,
        /// without an error. The rows built here get no symName.
        /// </summary>
        public ReportDataSet(string title, Dictionary<string, string> symList, Dictionary<string, ItemValueDataSet> dataSet)
        {
            this.title = title;
            DataList = new List<ReportData>();
            foreach(var item in symList)
            {
                if(dataSet.ContainsKey( item.Value ))
                {
                    DataList.Add( new ReportData( dataSet[ item.Value ] ) );
                }
            }
        }

        public ReportDataSet(string title, List<StatusItem> statusItems, Dictionary<string, ItemValueDataSet> dataSet)
        {
            this.title = title;
            DataList = new List<ReportData>();

            foreach (var item in statusItems)
            {
                if (dataSet.ContainsKey(item.SymName))
                {
                    DataList.Add(new ReportData(item, dataSet[item.SymName]));
                }
            }
        }

        public string title
        {
            get;set;
        }

        public List<ReportData> DataList
        {
            get;set;
        }
    }


}
