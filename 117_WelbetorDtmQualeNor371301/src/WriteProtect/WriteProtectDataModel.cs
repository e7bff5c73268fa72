namespace Welbetor.Dtm.QualeNor._371301.WriteProtect
{
    using System.Collections.Generic;

    /// <summary>
    /// write protect model
    /// </summary>
    public class WriteProtectDataModel
    {
        /// <summary>
        /// The dictionary of variables will be used to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// The dictionary of methods will be used to call DD.CallDD
        /// </summary>
        private Dictionary<string, string> methodList = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the WriteProtectDataModel class.
        /// </summary>
        public WriteProtectDataModel()
        {
            // Each list is built once here. Dictionary.Add throws on a duplicate key, so neither
            // method may run again on the same instance.
            this.CreateVariableList();
            this.CreateMethodList();
        }

        /// <summary>
        /// Gets or sets the list of variables will be used to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                return this.variableList;
            }

            set
            {
                this.variableList = value;
            }
        }

        /// <summary>
        /// Gets or sets the dictionary of methods will be used to call DD.CallDD
        /// </summary>
        public Dictionary<string, string> MethodList
        {
            get
            {
                return this.methodList;
            }

            set
            {
                this.methodList = value;
            }
        }

        /// <summary>
        /// Create a list of all variables which need to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        private void CreateVariableList()
        {
            // Key and variable name differ for the first two entries: "Method_new_password" holds
            // "write_protect_status" and "enable_write_password" holds "Enable_write_10min".
            // Lookups use the key.
            this.variableList.Add("Method_new_password", "write_protect_status");
            this.variableList.Add("enable_write_password", "Enable_write_10min");
            this.variableList.Add("new_password", "new_password");
        }

        /// <summary>
        /// Create a list of all methods which need to call DD.CallDD
        /// </summary>
        private void CreateMethodList()
        {
            // Each key maps to the method name passed to DD.CallDD. Changing a method name here
            // leaves the key, and so the lookup by callers, unchanged.
            this.methodList.Add("method_change_to_new_password", "method_new_password");
            this.methodList.Add("method_write_enable_10min", "method_enable_write_10min");
        }
    }
}
