/*
 * Holds two key-to-name tables for write protection: one for device variables and one for methods.
 * The constructor fills variableList and then methodList, both already created by field
 * initializers, and either table can be replaced through its setter.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor._375501;
using System.Windows;

namespace Welbetor.Dtm.QualeNor._375501.WriteProtect
{
    public class WriteProtectDataModel
    {
        #region メンバ変数

        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> methodList = new Dictionary<string, string>();
        #endregion

        #region プロパティ

        public Dictionary<string, string> VariableList
        {
            get
            {
                return variableList;
            }
            set
            {
                this.variableList = value;
            }
        }

        public Dictionary<string, string> MethodList
        {
            get
            {
                return methodList;
            }
            set
            {
                this.methodList = value;
            }
        }
        #endregion

        #region コンストラクタ
        public WriteProtectDataModel()
        {
            CreateVariableList();
            CreateMethodList();
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ローカル変数のリストを作成
        /// </summary>
        private void CreateVariableList()
        {
            // Keys and values are identical here; Add throws on a repeated key, so this method can
            // run only once per instance.
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "enable_write_password");
            variableList.Add("new_password", "new_password");
        }

        /// <summary>
        /// メソッドのリストを作成
        /// </summary>
        private void CreateMethodList()
        {
            // Unlike the variable table, each value here is its key with "ejx_" prefixed, so
            // lookups must use the key side.
            methodList.Add("method_change_to_new_password", "ejx_method_change_to_new_password");
            methodList.Add("method_write_enable_10min", "ejx_method_write_enable_10min");
        }
        #endregion
    }
}
