/*
 * Turns a byte array into one string of each byte's decimal value, in array order.
 */
using System;
using System.Linq;
using System.Text;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public static class DataConvertor
    {
        private static string ConvertByteArrayToString(byte[] bytes)
        {
            StringBuilder str = new StringBuilder();
            foreach (int i in bytes)
            {
                // No separator is added, so {1, 23} gives "123", and an empty array gives "".
                str.Append(Convert.ToString(i));
            }

            return str.ToString();
        }
    }
}
