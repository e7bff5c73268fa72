/*
 * Formats a numeric gauge value as text according to ValueType. FLOAT and DOUBLE use a
 * printf-style format written by swprintf into a StringBuilder, while INTEGER and UNSIGNED use
 * truncating casts. The format is checked by a small parser that also works out the buffer
 * capacity, and an unacceptable format falls back to "%g". A value type that none of the branches
 * handles yields an empty string.
 */
using System;
using System.Text;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dtm.EddlViewControl.DashBoard;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public class VariableValueFormat:IValueFormat
  {
    public string ValueFormat { get; set; }
    public uint ValueType { get; set; }
    public string GetFormatValue(object value)
    {
      string valueString = string.Empty;

      // The object must be a boxed double; unboxing any other boxed type throws.
      double doubleValue = (double)value;
      StringBuilder sb = new StringBuilder();
      string formatString = ValueFormat;
      if(ValueType == (uint)Welbetor.Dds.Hart.ValueType.FLOAT)
      {
        // A null or empty format becomes "g", and "%12.5g" is swapped for "f", which
        // GetPrintfFormat turns into "%f".
        if(formatString == null || formatString.Equals(""))
          formatString = "g";
        else if(formatString.Equals("%12.5g"))
          formatString = "f";

        int length;
        string format = GetPrintfFormat(formatString, out length);
        sb.EnsureCapacity(length);
        // Casting through float rounds the value to single precision before formatting.
        Fdt.Dtm.Infrastructure.MsvcrtHandler.swprintf(sb, format, (double)(float)doubleValue);
        valueString = sb.ToString();
      }
      if(ValueType == (uint)Welbetor.Dds.Hart.ValueType.DOUBLE)
      {
        if(formatString == null || formatString.Equals(""))
          formatString = "g";
        else if(formatString.Equals("%12.5g"))
          formatString = "f";

        int length;
        string format = GetPrintfFormat(formatString, out length);
        sb.EnsureCapacity(length);
        Fdt.Dtm.Infrastructure.MsvcrtHandler.swprintf(sb, format, doubleValue);
        valueString = sb.ToString();
      }
      if(ValueType == (uint)Welbetor.Dds.Hart.ValueType.INTEGER)
      {
        valueString = ((int)doubleValue).ToString();
      }
      if(ValueType == (uint)Welbetor.Dds.Hart.ValueType.UNSIGNED)
      {
        valueString = ((uint)doubleValue).ToString();
      }
      return valueString;
    }

    /// <summary>
    /// Adds a leading % when missing, so "8.3f" becomes "%8.3f". If the parser rejects the result,
    /// "%g" and its length are used instead.
    /// </summary>
    private static string GetPrintfFormat(string formatString, out int length)
    {
      string format = formatString.StartsWith("%", StringComparison.Ordinal) ? formatString : "%" + formatString;
      if(!TryGetBufferLength(format, out length))
      {
        format = "%g";
        TryGetBufferLength(format, out length);
      }
      return format;
    }

    /// <summary>
    /// Accepts exactly one floating conversion (e, E, f, g, G, a, A), with optional flags, width,
    /// precision and an l or L; "%%" literals are passed over. The capacity is the format length
    /// plus 1, plus width, precision and 320 for the conversion, with precision defaulting to 6.
    /// For "%8.3f" that gives 5 + 1 + 8 + 3 + 320 = 337. "%d", "%*f", two conversions or none all
    /// return false with length 0.
    /// </summary>
    private static bool TryGetBufferLength(string format, out int length)
    {
      length = 0;
      long required = format.Length + 1;
      int conversions = 0;
      for(int i = 0; i < format.Length; i++)
      {
        if(format[i] != '%')
          continue;
        if(++i < format.Length && format[i] == '%')
          continue;
        while(i < format.Length && "-+ #0".IndexOf(format[i]) >= 0)
          i++;
        long width = ReadNumber(format, ref i);
        long precision = 6;
        if(i < format.Length && format[i] == '.')
        {
          i++;
          precision = ReadNumber(format, ref i);
        }
        if(i < format.Length && (format[i] == 'l' || format[i] == 'L'))
          i++;
        if(i >= format.Length || "eEfgGaA".IndexOf(format[i]) < 0 || ++conversions > 1 || width < 0 || precision < 0)
          return false;
        required += width + precision + 320;
      }
      if(conversions != 1 || required > int.MaxValue)
        return false;
      length = (int)required;
      return true;
    }

    /// <summary>
    /// Reads digits starting at i and leaves i after them. No digits gives 0; a value above
    /// int.MaxValue gives -1, which makes TryGetBufferLength reject the format.
    /// </summary>
    private static long ReadNumber(string format, ref int i)
    {
      long number = 0;
      while(i < format.Length && format[i] >= '0' && format[i] <= '9')
      {
        number = number * 10 + (format[i] - '0');
        if(number > int.MaxValue)
          return -1;
        i++;
      }
      return number;
    }
  }
}
