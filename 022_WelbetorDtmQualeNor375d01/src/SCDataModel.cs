/*
 * Builds two string-to-string dictionaries when constructed: a variable list of 24 names and a
 * status list holding one name, with each key mapped to an identical value. The constructor
 * creates both empty dictionaries and then fills them, so both are populated before any caller can
 * read them. Either property setter replaces a whole dictionary, and the getters then return
 * whatever was last assigned.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._375d01
{
    /// <summary>
    /// Signal Characterizer画面モデル
    /// </summary>
    public class SCDataModel
    {
        /// <summary>
        /// VariableList
        /// </summary>
        private Dictionary<string, string> variableList;

        /// <summary>
        /// SpecificStatusVariableList
        /// </summary>
        private Dictionary<string, string> specificStatusVariable;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SCDataModel()
        {
            // Variable List
            this.variableList = new Dictionary<string,string>();
            // Both dictionaries must exist before CreateVariableList runs, because that method
            // adds to each of them and a null field would throw there.
            this.specificStatusVariable = new Dictionary<string, string>();
            this.CreateVariableList();
        }

        /// <summary>
        /// VariableList
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                return this.variableList;
            }
            set
            {
                // Replaces the whole map without copying it, so later reads of VariableList return
                // the assigned object, even null.
                this.variableList = value;
            }
        }

        /// <summary>
        /// SpecificStatusVariableList
        /// </summary>
        public Dictionary<string, string> SpecificStatusVariable
        {
            get
            {
                return specificStatusVariable;
            }
            set
            {
                specificStatusVariable = value;
            }
        }

        /// <summary>
        /// CreateVariableList
        /// </summary>
        private void CreateVariableList()
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so each name appears
            // once, and this runs only from the constructor on fresh dictionaries. The entries are
            // the enable flag, the point count, the x and y start and end values, then x1 to x9
            // and y1 to y9: 6 + 9 + 9 = 24.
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

            // The status dictionary gets this single entry, again mapped to itself.
            this.specificStatusVariable.Add("device_specific_status_14", "device_specific_status_14");
        }
    }

}
