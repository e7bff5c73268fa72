/*
 * Holds two name maps for write protection, one for variable names and one for method names. Both
 * are filled once by the constructor and exposed through replaceable properties.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._375f01.WriteProtect
{
    public class WriteProtectDataModel
    {
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> methodList = new Dictionary<string, string>();

        public WriteProtectDataModel()
        {
            CreateVariableList();
            CreateMethodList();
        }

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

        private void CreateVariableList()
        {
            // Each variable maps to an identical name.
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "enable_write_password");
            variableList.Add("new_password", "new_password");

        }

        private void CreateMethodList()
        {
            // Unlike the variable map, each method key maps to a different method name; for
            // example, method_write_enable_10min maps to method_release_write_protect.
            methodList.Add("method_change_to_new_password", "method_set_new_password");
            methodList.Add("method_write_enable_10min", "method_release_write_protect");

        }
    }
}
