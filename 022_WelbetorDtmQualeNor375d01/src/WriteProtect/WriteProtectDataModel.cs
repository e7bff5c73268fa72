/*
 * Fills two string-to-string dictionaries on construction: variable names mapped to themselves,
 * and method keys mapped to the same name with "ejx_" in front. The field initializers create both
 * dictionaries before the constructor body runs, so the Create methods can add to them at once.
 * Either setter swaps in a whole new map.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Welbetor.Dtm.QualeNor._375d01.WriteProtect
{
    public class WriteProtectDataModel
    {
        /// <summary>
        /// VariableList
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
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
                this.variableList = value;
            }
        }

        /// <summary>
        /// MethodList
        /// </summary>
        private Dictionary<string, string> methodList = new Dictionary<string, string>();
        /// <summary>
        /// MethodList
        /// </summary>
        public Dictionary<string, string> MethodList
        {
            get
            {
                return this.methodList;
            }
            set
            {
                // Assigns the caller's map as is; the getter then returns it, even null.
                this.methodList = value;
            }
        }

        /// <summary>
        /// WriteProtectDataModel
        /// </summary>
        public WriteProtectDataModel()
        {
            // The two calls can run in either order, since each fills only its own dictionary.
            CreateVariableList();
            CreateMethodList();
        }

        #region Create Variable List
        /// <summary>
        /// CreateVariableList
        /// </summary>
        private void CreateVariableList()
        {
            // Three entries, each key mapped to itself; Add throws on a repeated key.
            this.variableList.Add("write_protect", "write_protect");
            this.variableList.Add("enable_write_password", "enable_write_password");
            this.variableList.Add("new_password", "new_password");
        }
        #endregion

        #region Create Method List
        /// <summary>
        /// CreateMethodList
        /// </summary>
        private void CreateMethodList()
        {
            // A lookup by key yields the prefixed name, for example "method_write_enable_10min"
            // gives "ejx_method_write_enable_10min".
            this.methodList.Add("method_change_to_new_password", "ejx_method_change_to_new_password");
            this.methodList.Add("method_write_enable_10min", "ejx_method_write_enable_10min");
        }
        #endregion

    }
}
