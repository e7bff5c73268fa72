/*
 * Holds the variable names for a signal characterizer screen: a table of 24 setting names, a
 * one-entry table for a device specific status variable, and a fixed error message text. All three
 * are set up in the constructor, and callers may replace each of them through its setter.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._375c0c
{
    public class SCDataModel
    {
        /// <summary>
        /// Has no initializer; the constructor creates this field before CreateVariableList adds to
        /// it.
        /// </summary>
        private Dictionary<string, string> variableList;
        public Dictionary<string, string> VariableList
        {
            get
            { return this.variableList; }
            set
            { this.variableList = value; }
        }

        private Dictionary<string, string> specificStatusVariable;
        public Dictionary<string, string> SpecificStatusVariable
        {
            get
            { return this.specificStatusVariable; }
            set
            { this.specificStatusVariable = value; }
        }

        private string errorMessageAL60;
        public string ErrorMessageAL60
        {
            get
            { return this.errorMessageAL60; }
            set
            { this.errorMessageAL60 = value; }
        }

        /// <summary>
        /// Works only once both dictionaries exist, because Add on a null field throws
        /// NullReferenceException; a second call would throw ArgumentException on the first
        /// repeated key.
        /// </summary>
        private void CreateVariableList()
        {
            this.variableList.Add("sc_enable", "sc_enable");
            this.variableList.Add("num_of_points", "num_of_points");
            this.variableList.Add("x_start", "x_start");
            this.variableList.Add("x_end", "x_end");
            this.variableList.Add("y_start", "y_start");
            this.variableList.Add("y_end", "y_end");
            // After the six entries above come nine x entries and nine y entries, which makes 24
            // entries in all.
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

            this.specificStatusVariable.Add("device_specific_status_14", "device_specific_status_14");
        }

        public SCDataModel()
        {
            // Both dictionaries are created before CreateVariableList is called; moving these
            // lines after that call would make it throw.
            variableList = new Dictionary<string, string>();
            specificStatusVariable = new Dictionary<string, string>();
            // A default text that callers can replace through ErrorMessageAL60.
            errorMessageAL60 = "Signal Characterizer Config Error!!(AL-60)";
            CreateVariableList();
        }
    }
}
