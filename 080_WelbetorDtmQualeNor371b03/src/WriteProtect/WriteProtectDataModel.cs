/*
 * Holds two fixed name maps for write protection. One pairs local keys with device variable names,
 * the other pairs local keys with method names. The constructor fills both maps once, and the
 * setters let a caller replace either one.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._371b03.WriteProtect
{
    public class WriteProtectDataModel
    {

        /// <summary>
        /// Keys are local names and values are device names; Add throws if the same key is added
        /// twice.
        /// </summary>
        Dictionary<string, string> variableList = new Dictionary<string, string>();
        Dictionary<string, string> methodList = new Dictionary<string, string>();

        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        public Dictionary<string, string> MethodList
        {
            get { return this.methodList; }
            set { this.methodList = value; }
        }

        public WriteProtectDataModel()
        {
            CreateVariableList();
            CreateMethodList();
        }

        private void CreateVariableList()
        {
            //Write Protect Method's variables
            variableList.Add("write_protect", "write_protect");                     //WRITE_PROTECT
            variableList.Add("enable_write_password", "Enable_write_10min");       //ENABLE_WRITE_PASSWORD
            variableList.Add("new_password", "new_password");                       //NEW_PASSWORD
        }

        /// <summary>
        /// Each entry pairs a local key with the name of a device method.
        /// </summary>
        private void CreateMethodList()
        {
            //Password Method methodName
            methodList.Add("method_change_to_new_password", "Method_new_password");
            methodList.Add("method_write_enable_10min", "Method_enable_write_10min");
        }

    }
}
