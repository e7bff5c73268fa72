/*
 * Holds the names of the variables and methods for write protection and password change. The
 * constructor fills both maps, and the properties expose them for callers to read or replace.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._005103.WriteProtect
{
    public class WriteProtectDataModel
    {
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { this.variableList = value; }
        }
        public Dictionary<string, string> MethodList
        {
            get { return methodList; }
            set { this.methodList = value; }
        }
        /// <summary>
        /// Created at declaration, so both maps exist before the constructor calls the two fill
        /// methods.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> methodList = new Dictionary<string, string>();
        public WriteProtectDataModel()
        {
            CreateVariableList();
            CreateMethodList();
        }

        private void CreateVariableList()
        {   
            // variable name and display name
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "enable_write_password");
            variableList.Add("new_password", "new_password");
            
        }

        /// <summary>
        /// Unlike the variable map, the keys here differ from the values: each value is the key
        /// with an "ejx_" prefix, for example method_write_enable_10min maps to
        /// ejx_method_write_enable_10min.
        /// </summary>
        private void CreateMethodList()
        {
            methodList.Add("method_change_to_new_password", "ejx_method_change_to_new_password");
            methodList.Add("method_write_enable_10min", "ejx_method_write_enable_10min");
        }
    }
}
