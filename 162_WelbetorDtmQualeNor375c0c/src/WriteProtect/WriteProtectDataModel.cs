/*
 * Builds two fixed name tables for write protection. In the first, variable keys map to
 * themselves; in the second, method keys map to prefixed names. Both are filled once by the
 * constructor and can be replaced through the setters.
 */
using System.Collections.Generic;


namespace Welbetor.Dtm.QualeNor._375c0c.WriteProtect
{
    /// <summary>
    /// Holds the variable and method tables used for write protection.
    /// </summary>
    public class WriteProtectDataModel
    {
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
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

        private Dictionary<string, string> methodList = new Dictionary<string, string>();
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


        public WriteProtectDataModel()
        {
            // Field initializers create both dictionaries before this body runs, so both Create
            // methods can add to them; Dictionary.Add throws on a repeated key.
            CreateVariableList();
            CreateMethodList();
        }

        /// <summary>
        /// Creating variable table.
        /// </summary>
        private void CreateVariableList()
        {
            this.variableList.Add("write_protect", "write_protect");
            this.variableList.Add("enable_write_password", "enable_write_password");
            this.variableList.Add("new_password", "new_password");
        }

        /// <summary>
        /// Creating method list.
        /// </summary>
        private void CreateMethodList()
        {
            // Unlike the variable table, key and value differ here, because each value carries an
            // extra prefix in front of the key.
            this.methodList.Add("method_change_to_new_password", "ejx_method_change_to_new_password");
            this.methodList.Add("method_write_enable_10min", "ejx_method_write_enable_10min");
        }
    }
}
