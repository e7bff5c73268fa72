using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._371a01.WriteProtect
{
    /// <summary>
    /// WriteProtect DataModel
    /// </summary>
    public class WriteProtectDataModel
    {
        /// <summary>
        /// Filled once by the constructor. Dictionary.Add throws on a repeated key, so the Create
        /// methods must not run again on the same dictionaries.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> methodList = new Dictionary<string, string>();

        /// <summary>
        /// WriteProtect DataModel
        /// </summary>
        public WriteProtectDataModel()
        {
            this.CreateVariableList();
            this.CreateMethodList();
        }

        /// <summary>
        /// Gets or sets the variable list.
        /// </summary>
        /// <value>
        /// The variable list.
        /// </value>
        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        /// <summary>
        /// Gets or sets the method list.
        /// </summary>
        /// <value>
        /// The method list.
        /// </value>
        public Dictionary<string, string> MethodList
        {
            get { return this.methodList; }
            set { this.methodList = value; }
        }

        private void CreateVariableList()
        {
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "Enable_write_10min");
            variableList.Add("new_password", "new_password");
        }

        /// <summary>
        /// Methods are kept in a separate list from variables, and both map a lookup key to a name.
        /// </summary>
        private void CreateMethodList()
        {
            methodList.Add("method_change_to_new_password", "Method_new_password");
            methodList.Add("method_write_enable_10min", "Method_enable_write_10min");
        }
    }
}
