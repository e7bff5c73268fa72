/*
 * Builds two fixed name tables when constructed. Three write-protect variable names each map to
 * themselves, and two method keys map to method names. The field initializers create both tables
 * before the constructor fills them.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._376002.WriteProtect
{
    public class WriteProtectDataModel
    {        
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { variableList = value; }
        }

        private Dictionary<string, string> methodList = new Dictionary<string, string>();
        public Dictionary<string, string> MethodList
        {
            get
            {
                return methodList;
            }

            set
            {
                methodList = value;
            }
        }

        /// <summary>
        /// Each Create method runs once here. Dictionary.Add throws on a duplicate key, so running
        /// either one again on the same instance would throw. The setters replace a table without
        /// refilling it.
        /// </summary>
        public WriteProtectDataModel()
        {
            CreateVariableList();
            CreateMethodList();
        }

        private void CreateVariableList()
        {
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "enable_write_password");
            variableList.Add("new_password", "new_password");
        }

        private void CreateMethodList()
        {
            methodList.Add("method_change_to_new_password", "new_password_method");
            methodList.Add("method_write_enable_10min", "enable_write_method");
        }
    }
}
