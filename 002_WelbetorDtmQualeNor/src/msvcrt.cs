using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Formats numbers like the C runtime's swprintf. Float-style formats are done in .NET where
    /// possible, and anything else goes to msvcrt.dll.
    /// </summary>
    public static class Msvcrt
    {
        private static class wrap_msvcrt
        {
            /// <summary>
            /// The buffer must already have enough capacity; the native call cannot grow it.
            /// </summary>
            [DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int swprintf(StringBuilder buffer, string format, int i1);

            [DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int swprintf(StringBuilder buffer, string format, uint i1);

            [DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int swprintf(StringBuilder buffer, string format, double d1);

            [DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int swprintf(StringBuilder buffer, string format, string s1);

            [DllImport("msvcrt.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern string setlocale(int cate, string locale);
        }

        public static int swprintf(StringBuilder buffer, string format, int i1)
        {
            string result = GetCsFormatString(format, i1);
            // A non-empty .NET result replaces the whole buffer content, and its length is
            // returned like swprintf's character count.
            if (result.Length > 0) { buffer.Clear(); buffer.Append(result); return result.Length; }
            return Msvcrt.wrap_msvcrt.swprintf(buffer, format, i1);
        }

        public static int swprintf(StringBuilder buffer, string format, uint i1)
        {
            string result = GetCsFormatString(format, i1);
            if (result.Length > 0) { buffer.Clear(); buffer.Append(result); return result.Length; }
            return Msvcrt.wrap_msvcrt.swprintf(buffer, format, i1);
        }

        public static int swprintf(StringBuilder buffer, string format, double d1)
        {
            string result = GetCsFormatString(format, d1);
            if (result.Length > 0) { buffer.Clear(); buffer.Append(result); return result.Length; }
            return Msvcrt.wrap_msvcrt.swprintf(buffer, format, d1);
        }

        public static int swprintf(StringBuilder buffer, string format, string s1)
        {
            int r = Msvcrt.wrap_msvcrt.swprintf(buffer, format, s1);
            return r;
        }

        /// <summary>
        /// Turns a printf format with e, E, f, F, g or G into a .NET format and applies it. It
        /// returns "" when the format has none of these letters or .NET formatting throws, and
        /// callers then fall back to the native call.
        /// </summary>
        public static string GetCsFormatString<type>(string printf_format, type t) where type : struct
        {
            char ch = ' '; 
            // The letter checks run in order, so a later letter wins when several appear.
            if(printf_format.Contains('e')){ ch = 'e';} 
            if(printf_format.Contains('E')){ ch = 'E';} 
            // A bare "%f" becomes six decimals, as printf does; e.g. 1.5 gives "1.500000".
            if(printf_format.Contains('f')){ if(printf_format == "%f"){printf_format = "%.6f";} ch = 'f';} 
            if(printf_format.Contains('F')){ ch = 'F';} 
            if(printf_format.Contains('g')){ ch = 'g';} 
            if(printf_format.Contains('G')){ ch = 'G';} 
            if(ch == ' '){ return "";}

            string class_sentence; 
            char ch2;
            bool after_period;
            char ch3;
            string result;

            try{
            class_sentence = "{0:" + ch;
            // For g and G every digit before the letter is kept, including width digits; e.g.
            // "%8.3g" gives "{0:g83}".
            if(ch == 'g' || ch == 'G')
            {
                foreach(char ch1 in printf_format)
                {
                    ch2 = ch1;
                    if(ch2 == ch){break;}
                    if(Char.IsNumber(ch2)){class_sentence = class_sentence + ch2;}
                }
            }
            else
            {
                // For e and f only digits after the period are kept, so width and flags are
                // dropped; e.g. "%10.2f" gives "{0:f2}".
                after_period = false;
                foreach(char ch1 in printf_format)
                {
                    ch3 = ch1;
                    if(ch3 == ch){break;}
                    if(ch3 == '.'){after_period = true;}
                    else{if(after_period){class_sentence = class_sentence + ch3;}}
                }
            }
            class_sentence = class_sentence + "}";
            // string.Format uses the current culture, so the decimal separator may differ from the
            // C runtime's.
            result = string.Format(class_sentence, t);

            }catch(Exception){result = "";}

            return result;
        }

        public static string setlocale(int cate, string locale) {
            return Msvcrt.wrap_msvcrt.setlocale(cate, locale);
        }
    }
}
