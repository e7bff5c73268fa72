/*
 * Holds two fixed name tables. One has three variable names whose keys equal their values; the
 * other has two method entries whose values add an ejx_ prefix to the key. The constructor fills
 * both once, into dictionaries the field initializers create, and the properties hand out or
 * replace those live dictionaries.
 */
using System.Collections.Generic;


namespace Welbetor.Dtm.QualeNor._005402.WriteProtect
{
    public class WriteProtectDataModel
    {
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { variableList = value; }
        }

        public Dictionary<string, string> MethodList
        {
            get { return methodList; }
            set { methodList = value; }
        }

        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> methodList = new Dictionary<string, string>();

        public WriteProtectDataModel()
        {
            CreateVariableList();

            CreateMethodList();
        }

        /// <summary>
        /// Create variable list
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "enable_write_password");
            variableList.Add("new_password", "new_password");
        }

        /// <summary>
        /// Create method list
        /// </summary>
        private void CreateMethodList()
        {
            // Look these up by key, because the stored values carry the ejx_ prefix and never
            // equal their keys.
            methodList.Add("method_change_to_new_password", "ejx_method_change_to_new_password");
            methodList.Add("method_write_enable_10min", "ejx_method_write_enable_10min");
        }
    }
}
