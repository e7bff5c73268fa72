using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Each swprintf overload first tries .NET formatting and only calls the C runtime when the
    /// format has no floating-point conversion letter.
    /// </summary>
    public static class Msvcrt
    {
        /// <summary>
        /// P/Invoke declarations for msvcrt. They use Cdecl because swprintf is variadic and the
        /// caller must clean the stack.
        /// </summary>
        private static class wrap_msvcrt
        {
            //*****************************************************************************
            //●swprintf
            //
            //  DLLのswprintfを使用
            //
            //********************************
            [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true)]
            public static extern int swprintf(StringBuilder buffer, string format, /*int8_t*/ int i1);

            //********************************
            [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true)]
            public static extern int swprintf(StringBuilder buffer, string format, /*uint8_t*/ UInt32 i1);

            //********************************
            [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true)]
            public static extern int swprintf(StringBuilder buffer, string format, /*float*/ double d1);

            //********************************
            [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true)]
            public static extern int swprintf(StringBuilder buffer, string format, /*string*/ string s1);


            //********************************
            [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true)]
            public static extern string setlocale(/*int*/ int cate, /*string*/ string locale);
        }

        /// <summary>
        /// On the .NET path the buffer is replaced, not appended to, and the return value is the
        /// character count, as swprintf returns it.
        /// </summary>
        public static int swprintf(StringBuilder buffer, string format, int/*int8_t*/ i1)
        {
            string str = GetCsFormatString(format, i1);
            // An empty string means "no .NET equivalent". A format that really yields an empty
            // string also falls through to msvcrt.
            if (str != "")
            {
                buffer.Clear();
                buffer.Append(str);
                return str.Length;
            }
            return wrap_msvcrt.swprintf(buffer, format, i1);
        }
        
        public static int swprintf(StringBuilder buffer, string format, UInt32/*uint8_t*/ i1)
        {
            string str = GetCsFormatString(format, i1);
            if (str != "")
            {
                buffer.Clear();
                buffer.Append(str);
                return str.Length;
            }
            return wrap_msvcrt.swprintf(buffer, format, i1);
        }

        public static int swprintf(StringBuilder buffer, string format, double/*float*/ d1)
        {
            string str = GetCsFormatString(format, d1);
            if (str != "")
            {
                buffer.Clear();
                buffer.Append(str);
                return str.Length;
            }
            return wrap_msvcrt.swprintf(buffer, format, d1);
        }

        /// <summary>
        /// Strings always go to msvcrt, because GetCsFormatString only accepts value types.
        /// </summary>
        public static int swprintf(StringBuilder buffer, string format, string /*char*/ s1)
        {
            return wrap_msvcrt.swprintf(buffer, format, s1);
        }

        // 引数フォーマットをMSVC swprintf向けをC#対応representationへ変更
        public static string GetCsFormatString<type>(string printf_format, type t)
            where type : struct
        {
            // The conversion letter is found with Contains, and later checks overwrite earlier
            // ones. In "%.3e", for example, spec is 'e', but any literal text holding 'f' or 'g'
            // would win.
            char      spec = (char)' ';

            if (printf_format.Contains('e'))
            {
                spec = (char)'e';
            }
            if (printf_format.Contains('E'))
            {
                spec = (char)'E';
            }
            if (printf_format.Contains('f'))
            {
                // Only the exact "%f" is widened to six decimals. "%8f" keeps no precision and
                // gets the .NET default for F.
                if (printf_format == "%f")
                {
                    printf_format = "%.6f";   // printfでは%fに小数点以下6桁を補完するが、C#は0を補完する
                }
                spec = (char)'f';
            }
            if (printf_format.Contains('F'))
            {
                spec = (char)'F';
            }
            if (printf_format.Contains('g'))
            {
                spec = (char)'g';
            }
            if (printf_format.Contains('G'))
            {
                spec = (char)'G';
            }
            // Integer formats such as "%d" or "%x" return here, so they are always sent to msvcrt.
            if (spec == ' ')
            {
                return "";
            }


            try
            {
                //汎用数値書式指定子変換
                string format = "{0:" + spec;

                // For g/G every digit before the letter is collected, width included. For example,
                // "%10.3g" gives "{0:g103}", not "{0:g3}".
                if(spec == 'g' || spec == 'G')
                {
                    // 有精度数(' '+digits)だった場合
                    foreach(char c in printf_format)
                    {
                        if(c == spec)
                        {
                            break;
                        }
                        if(Char.IsNumber(c))
                        {
                            format += c;
                        }
                    }
                }
                else
                {
                    // 固定小数点数 or 指数表記フォーマットだった場合
                    bool part2 = false;
                    // For e/E/f/F only the digits after '.' become the .NET precision. The width
                    // is dropped, so "%8.2f" gives "{0:f2}" with no padding.
                    foreach (char c in printf_format)
                    {
                        if (c == spec)
                        {
                            break;
                        }
                        if (c == '.')
                        {
                            part2 = true;
                        }
                        else if (part2)
                        {
                            format += c;
                        }
                    }
                }

                format += "}";


                // String.Format uses the current culture, so the decimal separator follows the
                // thread culture rather than the C locale.
                return String.Format(format, t);

            }
            catch(Exception ex)
            {
                // A malformed composite format makes String.Format throw, and the empty result
                // sends the call to msvcrt instead.
                return "";
            }

        }

	    /// <summary>
	    /// This changes the C runtime locale only. It has no effect on the .NET formatting path
	    /// above.
	    /// </summary>
	    public static string setlocale(int cate, string locale)
        {
            return wrap_msvcrt.setlocale(cate, locale);
        }
    }
}
