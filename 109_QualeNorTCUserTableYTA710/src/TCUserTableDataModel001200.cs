/*
 * Holds a keyed list of parameters to read in advance. The constructor creates the dictionary and
 * then has CreateVariableList add one entry, keyed "unit_x", for STB parameter TEMP_CYCLE_UNIT.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.TCUserTable;
using System.Windows.Threading;
namespace QualeNor.TCUserTable.YTA710
{
    public class TCUserTableDataModel001200 : TCUserTableDataModelBase
    {
        protected Dictionary<string, CommDataInfo> preReadVariableUnitList;

        public TCUserTableDataModel001200()
        {
            // This must run before CreateVariableList, which adds to the dictionary.
            preReadVariableUnitList = new Dictionary<string, CommDataInfo>();
            CreateVariableList();
        }
        
        public Dictionary<string, CommDataInfo> PreReadVariableUnitList
        {
            get { return preReadVariableUnitList; }
            // The setter replaces the whole dictionary, including the entry added at construction.
            set { this.preReadVariableUnitList = value; }
        }

        protected override void CreateVariableList()
        {
            // Add throws if "unit_x" is already present, so calling this again on the same
            // dictionary fails.
            this.preReadVariableUnitList.Add("unit_x",
            new CommDataInfo
            {
                BlockTag = "STB",
                ParamName = "TEMP_CYCLE_UNIT",
                ElementName = "",
            });
            return;
        }
    }
}
