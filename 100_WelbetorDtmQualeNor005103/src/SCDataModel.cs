/*
 * Holds the names of the variables that make up a point table, plus one status variable to read
 * with them. The constructor creates both dictionaries and fills them. Both properties expose the
 * live dictionaries through public setters. The status variable, xmtr_specific_status_6, carries
 * the "Signal Characterizer Config Error" bit (0x08) in DeviceStatusDataModel.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._005103
{
    public class SCDataModel
    {
        private Dictionary<string, string> variableList;
        private Dictionary<string, string> specificStatusVariable;

        public SCDataModel()
        {
            this.variableList = new Dictionary<string, string>();
            this.specificStatusVariable = new Dictionary<string, string>();
            CreateVariableList();
        }

        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        public Dictionary<string, string> SpecificStatusVariable
        {
            get { return this.specificStatusVariable; }
            set { this.specificStatusVariable = value; }
        }


        /// <summary>
        /// Registers 24 names: six control and range variables, then x1–x9 and y1–y9, so the table
        /// is fixed at nine point pairs. Every key equals its value. A repeated name would make
        /// Dictionary.Add throw.
        /// </summary>
        private void CreateVariableList()
        {
            this.variableList.Add("sc_enable", "sc_enable");
            this.variableList.Add("num_of_points", "num_of_points");
            this.variableList.Add("x_start", "x_start");
            this.variableList.Add("x_end", "x_end");
            this.variableList.Add("y_start", "y_start");
            this.variableList.Add("y_end", "y_end");
            this.variableList.Add("x1", "x1");
            this.variableList.Add("x2", "x2");
            this.variableList.Add("x3", "x3");
            this.variableList.Add("x4", "x4");
            this.variableList.Add("x5", "x5");
            this.variableList.Add("x6", "x6");
            this.variableList.Add("x7", "x7");
            this.variableList.Add("x8", "x8");
            this.variableList.Add("x9", "x9");
            this.variableList.Add("y1", "y1");
            this.variableList.Add("y2", "y2");
            this.variableList.Add("y3", "y3");
            this.variableList.Add("y4", "y4");
            this.variableList.Add("y5", "y5");
            this.variableList.Add("y6", "y6");
            this.variableList.Add("y7", "y7");
            this.variableList.Add("y8", "y8");
            this.variableList.Add("y9", "y9");

            // Only the status variable is kept in a separate map from the point variables.
            this.specificStatusVariable.Add("xmtr_specific_status_6", "xmtr_specific_status_6");
        }
    }
}
