using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
	/// <summary>
	/// Msvcrt.dllに定義されている関数をラップしてC++と互換性のあるFormatを使いながら文字列変換を行う
	/// </summary>
	public static class Msvcrt
	{
		public static int swprintf(StringBuilder buffer, string format, int i1)
		{
			string str = GetCsFormatString(format, i1);
			// An empty result means the format was not converted, so the call falls back to the
			// native msvcrt swprintf.
			if (str.Length != 0)
			{
				// The buffer is cleared first so the result replaces earlier contents rather than
				// appending to them.
				buffer.Remove(0, buffer.Length);
				buffer.Append(str);
				return str.Length;
			}

			return wrap_msvcrt.swprintf(buffer, format, i1);
		}

		public static int swprintf(StringBuilder buffer, string format, uint i1)
		{
			string str = GetCsFormatString(format, i1);
			if (str.Length != 0)
			{
				buffer.Remove(0, buffer.Length);
				buffer.Append(str);
				return str.Length;
			}

			return wrap_msvcrt.swprintf(buffer, format, i1);
		}

		public static int swprintf(StringBuilder buffer, string format, double d1)
		{
			string str = GetCsFormatString(format, d1);
			if (str.Length != 0)
			{
				buffer.Remove(0, buffer.Length);
				buffer.Append(str);
				return str.Length;
			}

			return wrap_msvcrt.swprintf(buffer, format, d1);
		}

		public static int swprintf(StringBuilder buffer, string format, string s1)
		{
			return wrap_msvcrt.swprintf(buffer, format, s1);
		}

		/*******************************************************************/
		#region C# format conversion
		/*******************************************************************/
 
		/// <summary>
		/// C++のprintfで使われるフォーマット文字列をC#のString.Formatで使われるフォーマット文字列に変換します。
		/// 制限付きで変換しています。
		/// ○"e","E"             -> "{0:e} / {0:E}"
		/// ○"f","F","g","G"     -> "{0:f} / {0:F} / {0:g} / {0:G}"
		/// （使われている可能性がなそうな"%x"や"%p"は延べない）
		/// </summary>
		public static string GetCsFormatString<type>( string printf_format, type t ) where type : struct
		{
			const char NG = ' ';
			char code = NG;

			// Only the conversion letter of the first specification counts, so literal text
			// holding e, f or g does not turn an integer format into a float one.
			char conv = ConversionChar(printf_format);
			if (conv == 'e') { code = 'e'; }
			if (conv == 'E') { code = 'E'; }

			// Bare "%f" becomes six decimals to match C's default precision, giving "{0:f6}".
			if (conv == 'f') { if (printf_format == "%f") { printf_format = "%.6f"; } code = 'f'; }
			if (conv == 'F') { code = 'F'; }
			if (conv == 'g') { code = 'g'; }
			if (conv == 'G') { code = 'G'; }

			// Formats with none of e, E, f, F, g or G, or with text around the specifier, yield an
			// empty string, which callers treat as unconverted.
			if (code == NG || printf_format[0] != '%' || printf_format.IndexOf(code) != printf_format.Length - 1) { return ""; }

			string format;
			try
			{
				format = "{0:" + code;
				if (code == 'g' || code == 'G')
				{
					// For g and G the digits after the dot are kept, so "%8.3g" becomes "{0:g3}";
					// with no dot the digits are the width and the precision is C's 6, so "%5g"
					// becomes "{0,5:g6}".
					if (!printf_format.Contains('.')) { format = "{0"; }
					foreach (char c in printf_format)
					{
						if (c == code) { break; }
						if (c == '.') { format = "{0:" + code; }
						if (char.IsNumber(c)) { format += (format == "{0" ? "," : "") + c; }
					}
					if (!printf_format.Contains('.')) { format += ":" + code + "6"; }
				}
				else
				{
					// For e and f only digits after the dot are kept, so "%10.2f" becomes "{0:f2}"
					// and the width is dropped; with no dot C's 6 digits are kept.
					bool afterDot = false;
					foreach (char c in printf_format)
					{
						if (c == code) { break; }
						if (c == '.') { afterDot = true; }
						else if (afterDot && char.IsNumber(c)) { format += c; }
					}
					if (!afterDot) { format += "6"; }
				}
				format += "}";

				// string.Format uses the current culture, so the decimal separator follows the OS
				// locale rather than C's "." default.
				return string.Format(format, t);
			}
			catch(Exception)
			{
				return "";
			}
		}

		private static char ConversionChar( string f )
		{
			int i = f.IndexOf('%');
			if (i < 0) { return ' '; }
			for (i++; i < f.Length; i++)
			{
				char c = f[i];
				if (char.IsLetter(c) && "hlLIwjzt".IndexOf(c) < 0) { return c; }
			}
			return ' ';
		}

		/*******************************************************************/
		#endregion C# format conversion
		/*******************************************************************/

		/*******************************************************************/
		#region Locale definition
		/*******************************************************************/

		#region description for locale 
		//  C++/C# の間に数値化されているときのミスマッチを解消するため
		//  OSのロケールに従って表記されてしまう部分であるが、
		//  VNCSビルダの方では小数点が「.」で表記されている。
		// -> 現在DTMの画面では、Formatをいじってしか使用していないので、
		// -> OSのロケールが小数点表記になっているのであれば問題ない
		#endregion description for locale 

		public static string setlocale( int cate, string locale )
		{
			return Marshal.PtrToStringUni( wrap_msvcrt.setlocale( cate, locale ) );
		}

		/*******************************************************************/
		#endregion Locale definition
		/*******************************************************************/

		/// <summary>
		/// DllImportのラップを行う
		/// </summary>
		static class wrap_msvcrt
		{
			/// <summary>
			/// Cdecl and Unicode match msvcrt's variadic wide-character swprintf; the StringBuilder
			/// must have enough capacity for the output.
			/// </summary>
			[DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, int i1);
			[DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, uint i1);
			[DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, double d1);
			[DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, string s1);
			[DllImport("msvcrt.dll", EntryPoint = "_wsetlocale", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
			public static extern IntPtr setlocale(int cate, string locale);
		}
	}
}
