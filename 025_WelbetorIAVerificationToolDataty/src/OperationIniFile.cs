/*
 * Reads a value from an INI file through the Win32 GetPrivateProfileString call, returning an
 * empty string when the file does not exist.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace Welbetor.IA.VerificationTool.Datatypes
{
	/// <summary>
	/// operation.iniの読み書きクラス
	/// </summary>
	public static class OperationIniFile
	{
		#region DLL

		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string section,
		 string key, string val, string filePath);
		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section,
				 string key, string def, StringBuilder retVal,
			int size, string filePath);

		#endregion

		#region OperationInformationIniファイル読込

		/// <summary>
		/// OperationIniファイル(セクション・キー・ファイルパス)
		/// </summary>
		public static string ReadIniData(string Section, string Key,string iniFilePath)
		{
			//操作情報INIファイルが存在する場合
			if (File.Exists(iniFilePath))
			{
				// The buffer holds 1024 characters, so a value longer than 1023 characters is cut
				// short by the API.
				StringBuilder stb = new StringBuilder(1024);
				// The empty default means a missing section or key also returns an empty string,
				// so callers cannot tell it apart from a missing file or an empty value.
				GetPrivateProfileString(Section, Key, "", stb, 1024, iniFilePath);
				return stb.ToString();
			}
			else
			{
				return string.Empty;
			}
		}

		#endregion

	}
}
