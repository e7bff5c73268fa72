/*
 * Formats numbers as the C runtime's swprintf does, preferring a managed translation and falling
 * back to msvcrt.dll through P/Invoke. For int, uint and double, GetCsFormatString tries to turn
 * the printf format into a .NET composite format. When it returns text, that text replaces the
 * buffer's contents and its length is returned; when it returns an empty string, the native
 * swprintf formats instead. String arguments always go to the native call. setlocale forwards to
 * _wsetlocale, which sets the locale the native calls use, while the managed path formats with the
 * current .NET culture.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Fdt.Dtm.Infrastructure
{
	public static class MsvcrtHandler
	{
        /// <summary>
        /// msvcrt.swptintf()
        /// </summary>
        /// <param name="buffer">buffer string</param>
        /// <param name="format">output format</param>
        /// <param name="i1">integer input</param>
        /// <returns>number of characters C:+0,C:-1</returns>
        public static int swprintf(StringBuilder buffer, string format, int i1)
		{
            string cs_format = GetCsFormatString<int>(format, i1);
            // An empty result means no translation was possible, so the native call fills the
            // buffer; a non-empty result replaces any earlier buffer contents.
            if (cs_format.Length > 0)
            {
                buffer.Clear();
                buffer.Append(cs_format);
                return cs_format.Length;
            }
			return wrap_msvcrt.swprintf(buffer, format, i1);
		}

        /// <summary>
        /// msvcrt.swptintf()
        /// </summary>
        /// <param name="buffer">buffer string</param>
        /// <param name="format">output format</param>
        /// <param name="i1">unsigned integer input</param>
        /// <returns>number of characters C:+0,C:-1</returns>
        public static int swprintf(StringBuilder buffer, string format, uint i1)
		{
            // Same flow as the int overload.
            string cs_format = GetCsFormatString<uint>(format, i1);
            if (cs_format.Length > 0)
            {
                buffer.Clear();
                buffer.Append(cs_format);
                return cs_format.Length;
            }
			return wrap_msvcrt.swprintf(buffer, format, i1);
		}

        /// <summary>
        /// msvcrt.swptintf()
        /// </summary>
        /// <param name="buffer">buffer string</param>
        /// <param name="format">output format</param>
        /// <param name="d1">double input</param>
        /// <returns>number of characters C:+0,C:-1</returns>
        public static int swprintf(StringBuilder buffer, string format, double d1)
		{
            // Same flow as the int overload.
            string cs_format = GetCsFormatString<double>(format, d1);
            if (cs_format.Length > 0)
            {
                buffer.Clear();
                buffer.Append(cs_format);
                return cs_format.Length;
            }
			return wrap_msvcrt.swprintf(buffer, format, d1);
		}

        /// <summary>
        /// msvcrt.swptintf()
        /// </summary>
        /// <param name="buffer">buffer string</param>
        /// <param name="format">output format</param>
        /// <param name="s1">string input</param>
        /// <returns>number of characters C:+0,C:-1</returns>
        public static int swprintf(StringBuilder buffer, string format, string s1)
		{
			// Formats with a string argument are never translated and always go to the native
			// call.
			return wrap_msvcrt.swprintf(buffer, format, s1);
		}

        /// <summary>
        /// convert printf format to .NET format
        /// </summary>
        /// <param name="printf_format">printf format</param>
        /// <param name="t">data</param>
        /// <returns>.NET format</returns>
        public static string GetCsFormatString<type>(string printf_format, type t)
            where type : struct
        {
            // Only the conversion letter of the first specification counts, so literal text
            // holding e, f or g does not turn an integer format into a float one.
            char type_spec = ' ';
            // For "%-8.3lf", ConversionChar skips '-', '8', '.', '3' and the size letter 'l' and
            // returns 'f'.
            char conv = ConversionChar(printf_format);
            if (conv == 'e')
            {
                type_spec = 'e';
            }

            if (conv == 'E')
            {
                type_spec = 'E';
            }

            if (conv == 'f')
            {
                // A bare %f or %%f is rewritten to %.6f, so it takes the explicit-precision route
                // below and gets C's default of six decimals; %%f reaches this point because
                // ConversionChar skips the second percent sign.
                if (printf_format == "%f" || printf_format == "%%f")
                {
                    printf_format = "%.6f";
                }
                type_spec = 'f';
            }

            if (conv == 'F')
            {
                type_spec = 'F';
            }

            if (conv == 'g')
            {
                // Likewise, %g and %%g become %.6g, which gives six significant digits.
                if (printf_format == "%g" || printf_format == "%%g")
                {
                    printf_format = "%.6g";
                }
                type_spec = 'g';
            }

            if (conv == 'G')
            {
                type_spec = 'G';
            }

            // d, i, x, s and other conversions, and formats with text around the conversion, are
            // not translated.
            if (type_spec == ' ' || printf_format[0] != '%' || printf_format.IndexOf(type_spec) != printf_format.Length - 1)
            {
                // Example: "x=%f" fails the first-character test and "%fm" fails the
                // last-character test, so both go to the native call.
                return "";
            }

            // Any exception while building or applying the format is caught below and turned into
            // an empty result, which sends the call to the native path.
            try
            {
                string cs_format;
                if (type_spec == 'g' || type_spec == 'G')
                {
                    // With a dot, digits before it become the alignment width and digits after it
                    // the significant-digit count; for example, "%8.3g" gives "{0,8:g3}" and
                    // "%.3g" gives "{0:g3}".
                    if (printf_format.Contains('.'))
                    {
                        // When no width is given, the format starts right after the dot, so no
                        // comma is opened.
                        if (printf_format.StartsWith("%%.") || printf_format.StartsWith("%."))
                        {
                            cs_format = "{0";
                        }
                        else
                        {
                            cs_format = "{0,";
                        }

                        // Characters that are neither digits nor the dot, such as flags, add
                        // nothing.
                        foreach (char c in printf_format)
                        {
                            if (c == type_spec)
                            {
                                break;
                            }

                            if (Char.IsNumber(c))
                            {
                                cs_format += c.ToString();
                                continue;
                            }

                            if (c == '.')
                            {
                                if (type_spec == 'g')
                                {
                                    cs_format += ":g";
                                    continue;
                                }

                                if (type_spec == 'G')
                                {
                                    cs_format += ":G";
                                    continue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Example: "%5g" gives "{0,5:g6}"; here the digits become width, and
                        // precision defaults to 6.
                        cs_format = "{0";
                        foreach (char c in printf_format)
                        {
                            if (Char.IsNumber(c))
                            {
                                // The comma goes in before the first digit only, so a width such
                                // as 12 in "%12g" stays whole: "{0,12:g6}".
                                cs_format += (cs_format == "{0" ? "," : "") + c.ToString();
                                continue;
                            }
                        }
                        cs_format += ":" + type_spec + "6";
                    }
                }
                else
                {
                    // For e, E, f and F only the digits after the dot are used; width and flags
                    // are dropped. Example: "%8.2f" gives "{0:f2}", "%8f" gives "{0:f6}".
                    cs_format = "{0:" + type_spec;

                    // Marks where precision digits start; digits before the dot are ignored.
                    bool dot_appeared = false;
                    foreach (char c in printf_format)
                    {
                        if (c == type_spec)
                        {
                            break;
                        }

                        if (c == '.')
                        {
                            dot_appeared = true;
                            continue;
                        }

                        if (dot_appeared && Char.IsNumber(c))
                        {
                            cs_format += c.ToString();
                            continue;
                        }
                    }

                    if (!dot_appeared)
                    {
                        cs_format += "6";
                    }
                }

                cs_format += "}";

                // string.Format applies the current culture, so the decimal separator follows the
                // .NET culture rather than the C locale; 3.14159 with "{0:f2}" gives "3.14" where
                // the separator is a dot.
                return string.Format(cs_format, t);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the conversion letter of the first % specification, skipping non-letters and the
        /// size letters h, l, L, I, w, j, z and t, and returns ' ' when there is no % or no letter
        /// after it. "%%" is not treated as an escape, so "%%d" yields 'd'.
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

        /// <summary>
        /// msvcrt.setlocale
        /// </summary>
        /// <param name="cate">category</param>
        /// <param name="locale">locale</param>
        /// <returns>previous locale C:string, C:null</returns>
        public static string setlocale(int cate, string locale)
        {
            // _wsetlocale returns a null pointer when the locale cannot be set, and PtrToStringUni
            // turns that into null.
            return Marshal.PtrToStringUni(wrap_msvcrt.setlocale(cate, locale));
        }

        /// <summary>
        /// Each overload binds the same variadic C function with one fixed argument type, so the
        /// value is marshaled as that C type; Cdecl is required because with variadic functions the
        /// caller clears the stack.
        /// </summary>
        private static class wrap_msvcrt
		{
			/// <summary>
			/// The StringBuilder is passed as the destination with no size argument, so its
			/// capacity must hold the whole formatted text.
			/// </summary>
			[DllImport("msvcrt.dll", EntryPoint = "swprintf", CharSet = CharSet.Unicode,
				ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, int i1);

			[DllImport("msvcrt.dll", EntryPoint = "swprintf", CharSet = CharSet.Unicode,
				ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, uint i1);

			[DllImport("msvcrt.dll", EntryPoint = "swprintf", CharSet = CharSet.Unicode,
				ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, double d1);

			[DllImport("msvcrt.dll", EntryPoint = "swprintf", CharSet = CharSet.Unicode,
				ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
			public static extern int swprintf(StringBuilder buffer, string format, string s1);

            /// <summary>
            /// Binds the wide-character setlocale; the category numbers are the C runtime's LC_
            /// constants.
            /// </summary>
            [DllImport("msvcrt.dll", EntryPoint = "_wsetlocale", CharSet = CharSet.Unicode,
                ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr setlocale(int cate, string locale);
        }
    }
}
