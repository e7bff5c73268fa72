/*
 * Converts a string to a fixed-size byte array that holds one byte per character.
 */
using System;

namespace Welbetor.Dtm.QualeNor
{
    public static class StrToByte
    {
      //文字列bytterをbyte配列に格納する
      public static byte[] ConvertStrToBytes(string str,int byteSize)
      {
            byte[] srcBytes;
            byte[][] utf16Data;
            char[] c = str.ToCharArray(0, str.Length);

            //バッファを作る
            srcBytes = new byte[str.Length];
            utf16Data = new byte[str.Length][];

            //文字列の長さ分ループ
            for (int i = 0; i < c.Length; i++)
            {
               utf16Data[i] = System.BitConverter.GetBytes(c[i]);
               // Index 0 of the two bytes from BitConverter is the low byte on little-endian
               // machines.
               srcBytes[i] = utf16Data[i][0];
            }

            //リサイズする
            Array.Resize<byte>(ref srcBytes, byteSize);

            return srcBytes;
        }
    }
}
