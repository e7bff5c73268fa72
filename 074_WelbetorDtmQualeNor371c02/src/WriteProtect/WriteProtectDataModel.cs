/*
 * Holds two fixed key-to-name tables for write protection: three variables and two methods, filled
 * once by the constructor.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._371c02.WriteProtect
{
    public class WriteProtectDataModel
    {
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> methodList = new Dictionary<string, string>();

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

        public WriteProtectDataModel()
        {
            // Both tables are filled before any caller can read them; a setter later replaces a
            // table wholesale and drops these entries.
            CreateVariableList();
            CreateMethodList();
        }

        private void CreateVariableList()
        {
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "Enable_write_10min");              // Enable write (10min)
            variableList.Add("new_password", "new_password");
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each method key may appear only once.
        /// </summary>
        private void CreateMethodList()
        {
            methodList.Add("method_change_to_new_password", "Method_new_password");
            methodList.Add("method_write_enable_10min", "Method_enable_write_10min");
        }
    }
}
