/*
 * Formats a single number or string the way C's swprintf would. For a lone e, E, f, F, g or G
 * conversion, it builds an equivalent .NET composite format and uses String.Format. Every other
 * format, and any case where that step throws, goes to swprintf in msvcrt.dll through P/Invoke.
 * Each public overload writes into the caller's StringBuilder and returns the character count.
 * setlocale exposes _wsetlocale, which affects the native path, while the managed path follows the
 * current .NET culture.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace Welbetor.Dtm.EddlViewControl
{
    public static class Msvcrt
    {
        /// <summary>
        /// Raw msvcrt entry points, one per argument type, because a cdecl varargs function needs a
        /// fixed managed signature for each call shape. No buffer length is passed, so the
        /// StringBuilder's capacity must hold the whole native result.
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
            [DllImport("msvcrt.dll", EntryPoint = "_wsetlocale", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = true)]
            public static extern IntPtr setlocale(/*int*/ int cate, /*string*/ string locale);
        }

        /// <summary>
        /// Tries the managed formatter first. An empty result means the format was not a lone
        /// floating conversion or could not be translated, and the call goes to msvcrt. An integer
        /// takes the managed path only under a floating conversion: "%f" with 3 gives "3.000000".
        /// </summary>
        public static int swprintf(StringBuilder buffer, string format, int/*int8_t*/ i1)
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

        /// <summary>
        /// Example: "%.2f" with 3.14159 is built as "{0:f2}" and gives "3.14" in a culture that
        /// uses '.' as its decimal separator, so the return value is 4.
        /// </summary>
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

        public static int swprintf(StringBuilder buffer, string format, string /*char*/ s1)
        {
            // Strings are always formatted natively.
            return wrap_msvcrt.swprintf(buffer, format, s1);
        }

        // 引数フォーマットをMSVC swprintf向けをC#対応representationへ変更
        public static string GetCsFormatString<type>(string printf_format, type t)
            where type : struct
        {
            // Only the conversion letter of the first specification counts, so literal text
            // holding e, f or g does not turn an integer format into a float one.
            char      spec = (char)' ';
            // Length modifiers are skipped, so "%lf" and "%f" both yield 'f'.
            char      conv = ConversionChar(printf_format);

            // Only the six floating conversions set spec; any other letter leaves it ' '.
            if (conv == 'e')
            {
                spec = (char)'e';
            }
            if (conv == 'E')
            {
                spec = (char)'E';
            }
            if (conv == 'f')
            {
                // "%f" is widened to six decimals here; other formats with no precision get six
                // below.
                if (printf_format == "%f")
                {
                    printf_format = "%.6f";   // printfでは%fに小数点以下6桁を補完するが、C#は0を補完する
                }
                spec = (char)'f';
            }
            if (conv == 'F')
            {
                spec = (char)'F';
            }
            if (conv == 'g')
            {
                spec = (char)'g';
            }
            if (conv == 'G')
            {
                spec = (char)'G';
            }
            // Integer formats such as "%d" or "%x", and formats with text around the conversion,
            // return here, so they are always sent to msvcrt.
            if (spec == ' ' || printf_format[0] != '%' || printf_format.IndexOf(spec) != printf_format.Length - 1)
            {
                // An empty format also ends here: ConversionChar gives ' ', and the spec test
                // short-circuits before printf_format[0] is read.
                return "";
            }


            // Anything thrown while the .NET format is built or applied is caught and turned into
            // an empty result, which sends the caller to msvcrt.
            try
            {
                //汎用数値書式指定子変換
                string format = "{0:" + spec;

                // For g/G the digits after '.' are collected; with no '.' the digits are the width
                // and the precision is printf's 6. For example, "%10.3g" gives "{0:g3}", "%5g"
                // "{0,5:g6}".
                if(spec == 'g' || spec == 'G')
                {
                    if(!printf_format.Contains('.'))
                    {
                        // Without a precision the format starts as "{0", so the digits that follow
                        // become an alignment width.
                        format = "{0";
                    }
                    // 有精度数(' '+digits)だった場合
                    foreach(char c in printf_format)
                    {
                        if(c == spec)
                        {
                            break;
                        }
                        if(c == '.')
                        {
                            // Reaching '.' restarts the format and discards the width digits
                            // collected before it, which is why "%10.3g" keeps only the 3.
                            format = "{0:" + spec;
                        }
                        if(Char.IsNumber(c))
                        {
                            // The comma is added only before the first width digit, while format
                            // is still exactly "{0".
                            format += (format == "{0" ? "," : "") + c;
                        }
                    }
                    if(!printf_format.Contains('.'))
                    {
                        format += ":" + spec + "6";
                    }
                }
                else
                {
                    // 固定小数点数 or 指数表記フォーマットだった場合
                    bool part2 = false;
                    // For e/E/f/F only the digits after '.' become the .NET precision, else printf's
                    // 6. The width is dropped, so "%8.2f" gives "{0:f2}" with no padding.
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
                        else if (part2 && Char.IsNumber(c))
                        {
                            // Digits before the '.' (the width) and any flags are ignored.
                            format += c;
                        }
                    }
                    if (!part2)
                    {
                        // With no '.' at all, printf's default of six digits applies, so "%e"
                        // becomes "{0:e6}".
                        format += "6";
                    }
                }

                format += "}";


                // String.Format uses CultureInfo.CurrentCulture here, so the decimal separator
                // follows the .NET culture, not the locale set through setlocale.
                return String.Format(format, t);

            }
            catch(Exception ex)
            {
                return "";
            }

        }

        /// <summary>
        /// Returns the first letter after the first '%' that is not one of the modifiers h, l, L,
        /// I, w, j, z or t. It returns ' ' when there is no '%' or no such letter. The input must
        /// not be null.
        /// </summary>
        private static char ConversionChar(string f)
        {
            int i = f.IndexOf('%');
            if (i < 0) { return ' '; }
            for (i++; i < f.Length; i++)
            {
                char c = f[i];
                if (Char.IsLetter(c) && "hlLIwjzt".IndexOf(c) < 0) { return c; }
            }
            return ' ';
        }

	    public static string setlocale(int cate, string locale)
        {
            // The native call returns a pointer to the runtime's locale string, which is copied
            // into a managed string.
            return Marshal.PtrToStringUni(wrap_msvcrt.setlocale(cate, locale));
        }
    }
}
