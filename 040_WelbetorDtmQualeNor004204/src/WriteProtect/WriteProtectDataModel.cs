/*
 * Provides two fixed name dictionaries for the write protect feature, one of variable names and
 * one of method names, both filled by the constructor.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._004204.WriteProtect
{
	/// <summary>
	/// WriteProtect Mode用データソース情報
	/// </summary>
	public class WriteProtectDataModel
	{
		/// <summary>
		/// Variable用リスト
		/// </summary>
		public Dictionary<string, string> VariableList
		{
			get { return variableList; }
			set { variableList = value; }
		}
		/// <summary>
		/// Method用リスト
		/// </summary>
		public Dictionary<string, string> MethodList
		{
			get { return methodList; }
			set { methodList = value; }
		}

		/// <summary>
		/// Field initializers run before the constructor body, so both dictionaries exist when the
		/// Create methods add to them, even though they are declared after the properties.
		/// </summary>
		Dictionary<string, string> variableList = new Dictionary<string, string>();
		Dictionary<string, string> methodList = new Dictionary<string, string>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WriteProtectDataModel()
		{
			CreateVariableList();
			CreateMethodList();
		}

		/// <summary>
		/// Variable用のリストを作成する
		/// </summary>
		private void CreateVariableList()
		{
			// Key and value are the same name in each entry; a second run would throw
			// ArgumentException on the repeated keys.
			variableList.Add("write_protect", "write_protect");
			variableList.Add("enable_write_password", "enable_write_password");
			variableList.Add("new_password", "new_password");
		}

		/// <summary>
		/// Method用リストを作成する
		/// </summary>
		private void CreateMethodList()
		{
			// Keys carry a method_ prefix that the values leave out.
			methodList.Add("method_change_to_new_password", "change_to_new_password");
			methodList.Add("method_write_enable_10min", "write_enable_10min");
		}
	}
}
