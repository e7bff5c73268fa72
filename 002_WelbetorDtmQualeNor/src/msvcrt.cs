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

            [DllImport("msvcrt.dll", EntryPoint = "_wsetlocale", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr setlocale(int cate, string locale);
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
            return Msvcrt.wrap_msvcrt.swprintf(buffer, format, s1);
        }

        /// <summary>
        /// Turns a printf format with e, E, f, F, g or G into a .NET format and applies it. It
        /// returns "" when the format's conversion letter is none of these or .NET formatting throws, and
        /// callers then fall back to the native call.
        /// </summary>
        public static string GetCsFormatString<type>(string printf_format, type t) where type : struct
        {
            char ch = ' '; 
            char conv = ConversionChar(printf_format);
            // The letter checks compare against the conversion letter of the first specification.
            if(conv == 'e'){ ch = 'e';} 
            if(conv == 'E'){ ch = 'E';} 
            // A bare "%f" becomes six decimals, as printf does; e.g. 1.5 gives "1.500000".
            if(conv == 'f'){ if(printf_format == "%f"){printf_format = "%.6f";} ch = 'f';} 
            if(conv == 'F'){ ch = 'F';} 
            if(conv == 'g'){ ch = 'g';} 
            if(conv == 'G'){ ch = 'G';} 
            // Formats with text around the conversion go to the native call.
            if(ch == ' ' || printf_format[0] != '%' || printf_format.IndexOf(ch) != printf_format.Length - 1){ return "";}

            string class_sentence; 
            char ch2;
            bool after_period;
            char ch3;
            string result;

            try{
            class_sentence = "{0:" + ch;
            // For g and G the digits after the period are kept; with no period the digits are the
            // width and the precision is printf's 6; e.g. "%8.3g" gives "{0:g3}", "%5g" "{0,5:g6}".
            if(ch == 'g' || ch == 'G')
            {
                if(!printf_format.Contains('.')){class_sentence = "{0";}
                foreach(char ch1 in printf_format)
                {
                    ch2 = ch1;
                    if(ch2 == ch){break;}
                    if(ch2 == '.'){class_sentence = "{0:" + ch;}
                    if(Char.IsNumber(ch2)){class_sentence = class_sentence + (class_sentence == "{0" ? "," : "") + ch2;}
                }
                if(!printf_format.Contains('.')){class_sentence = class_sentence + ":" + ch + "6";}
            }
            else
            {
                // For e and f only digits after the period are kept, so width and flags are
                // dropped; e.g. "%10.2f" gives "{0:f2}"; with no period printf's 6 digits are kept.
                after_period = false;
                foreach(char ch1 in printf_format)
                {
                    ch3 = ch1;
                    if(ch3 == ch){break;}
                    if(ch3 == '.'){after_period = true;}
                    else{if(after_period && Char.IsNumber(ch3)){class_sentence = class_sentence + ch3;}}
                }
                if(!after_period){class_sentence = class_sentence + "6";}
            }
            class_sentence = class_sentence + "}";
            // string.Format uses the current culture, so the decimal separator may differ from the
            // C runtime's.
            result = string.Format(class_sentence, t);

            }catch(Exception){result = "";}

            return result;
        }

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

        public static string setlocale(int cate, string locale) {
            return Marshal.PtrToStringUni(Msvcrt.wrap_msvcrt.setlocale(cate, locale));
        }
    }
}
