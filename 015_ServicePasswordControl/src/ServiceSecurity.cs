/*
 * Produces an eight-digit numeric code from a seed and a fixed 64-bit constant, and uses it to
 * gate a password dialog. GetKey spreads the seed over 64 bits and reorders its 16 hex digits by
 * the constant's digits. It then runs 64 rounds that each apply OperationR or OperationS to the
 * field key and rotate it one bit left, and finally folds its bytes into decimal digits. The
 * parameterless GetKey seeds from the current year and month, so the code changes monthly. The
 * fields dynamicKey and key are shared working state, so calls on one instance must not overlap.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ServicePasswordControl
{
    public class ServiceSecurity
    {
        /// <summary>
        /// Constant whose hex digits set the permutation order and whose bits choose the operation
        /// in each of the 64 rounds.
        /// </summary>
        private UInt64 secretKey;
        private UInt64 dynamicKey;
        /// <summary>
        /// Working value during GetKey, then the last computed eight-digit code.
        /// </summary>
        public UInt64 key;

        public ServiceSecurity()
        {
            this.secretKey = 1829877658496353032;
            key = 0;
        }

        public bool ValidateUser()
        {
            ServicePassword frmPassword;
            string strPassword = "";
            // The expected entry is the decimal text of the current month's code, always eight
            // digits.
            string password = GetKey().ToString();
            DateTime dtToday = DateTime.Now;
            bool bPasswordValid = false;

            RegistryKey rKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WELBETOR\\FieldMate\\UniversalDTM");

            if (rKey != null)
            {
                string strLastUsedServiceFunction = (string)rKey.GetValue("LastUsedServiceFunction");

                if (strLastUsedServiceFunction != null)
                {
                    DateTime dtLastUsedServiceFunction = DateTime.Parse(strLastUsedServiceFunction);
                    if (dtToday < dtLastUsedServiceFunction)
                    {
                        bPasswordValid = true;
                    }
                }
            }

            // Repeats until the entry matches (true) or the dialog closes without OK (false); a
            // wrong entry shows a warning and prompts again.
            while (true)
            {
                frmPassword = new ServicePassword();
                DialogResult dlgRes = frmPassword.ShowDialog();
                // The password is read before Dispose so the form is not used after release.
                strPassword = frmPassword.GetPassword();
                frmPassword.Dispose();
                if (dlgRes == DialogResult.OK)
                {
                    if ((!bPasswordValid) && (strPassword == password))
                    {
                        string strToday = dtToday.ToString();
                        // CreateSubKey opens or creates the key, so the time of a match is stored
                        // even when the key was absent above.
                        rKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\WELBETOR\\FieldMate\\UniversalDTM");
                        rKey.SetValue("LastUsedServiceFunction", strToday);
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Password entered is incorrect. Please enter again.", "Invalid Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }
                }
                else
                    break;
            }
            return false;
        }

        // Returns dynamic key built from the current year and month
        private UInt64 GetDynamicKey()
        {
            // Gives year·65536 + 256 + month, so year 0xABC and month 5 give 0xABC0105, with the
            // month in the low byte.
            dynamicKey = ((((UInt64)DateTime.Now.Year << 16) + 256) + (UInt64)DateTime.Now.Month);
            return dynamicKey;
        }

        // Expand dynamic key
        private void Expansion()
        {
            UInt64 res;

            // Appends the low 12 bits twice and then the low 8 bits, 32 bits in all: 0xABC0105
            // becomes 0xABC0105105, then 0xABC0105105105, then 0xABC010510510505.
            res = dynamicKey & 0xFFF;
            dynamicKey = (dynamicKey << 12) + res;
            dynamicKey = (dynamicKey << 12) + res;

            res = dynamicKey & 0xFF;
            dynamicKey = (dynamicKey << 8) + res;
        }

        /// <summary>
        /// Moves the 16 hex digits of dynamicKey into key one at a time, so key ends as a
        /// reordering of them and dynamicKey ends at zero.
        /// </summary>
        private void Permutation()
        {
            UInt64 mask = 0x0;
            UInt64 div = 1;
            UInt64 pos = 0;

            for (UInt64 i = 0; i < 16; i++)
            {
                mask = mask * 0x10 + 0xF;
                // The mask covers digits 0..i and div is 16^i, so pos starts as digit i of
                // secretKey; modulo (16 − i) maps it onto the digits still left, and the last
                // round has only one.
                pos = (secretKey & mask) / div;

                if (i == 15)
                    pos = 0;
                else
                    pos = pos % (16 - i);

                String strLeft = "";
                String strRight = "";
                String strF = "F";
                UInt64 hexH = 0;
                UInt64 hexDyn = 0;

                for (UInt64 j = 0; j < pos; j++)
                {
                    strLeft += "0";
                }
                for (UInt64 j = pos + 1; j < (16 - i); j++)
                {
                    strRight += "0";
                }

                // hexH holds a single F at digit pos; for pos 2 it is 0xF00, selecting that digit.
                hexH = System.UInt64.Parse(strRight + strF + strLeft, System.Globalization.NumberStyles.HexNumber);
                key = key * 0x10 + ((dynamicKey & hexH) / (UInt64)System.Math.Pow(16, pos));

                hexDyn = 0x0;
                UInt64 hexLow = 0x0;

                for (UInt64 j = 0; j < (UInt64)strRight.Length; j++)
                {
                    hexDyn = hexDyn * 0x10 + 0xF;
                }
                hexDyn <<= 0x4;

                for (UInt64 j = 0; j < (UInt64)strLeft.Length; j++)
                {
                    hexDyn <<= 0x4;
                    hexLow = hexLow * 0x10 + 0xF;
                }

                // hexDyn covers the digits above pos and hexLow those below, so digit pos is
                // dropped and the higher ones shift down; 0x54321 with pos 2 becomes 0x5421.
                dynamicKey = ((dynamicKey & (hexDyn)) >> 4) + (dynamicKey & hexLow);

                div <<= 4;
            }

        }

        // cyclic bit shift left
        private UInt64 CyclicShiftL(UInt64 key)
        {
            UInt64 result = 0;
            UInt64 midBit = (0x1UL << 63);
            // Bit 63 moves to bit 0, so 0x8000000000000001 becomes 0x3.
            UInt64 result2 = ((midBit & key) >> 63);

            result = (key << 1);
            result += result2;
            return result;
        }

        /// <summary>
        /// Works on the field key: old byte 4 goes to byte 0, and byte 4 receives (100 − byte 0)
        /// mod 256; other bytes stay.
        /// </summary>
        private UInt64 OperationS()
        {
            UInt64 resultKey = 0;
            UInt64 subster = GetByteAtIndex(key, 4);
            UInt64 tmpKey = GetByteAtIndex(key, 0);

            // Unsigned subtraction wraps modulo 2^64, a multiple of 256, so a byte of 112 gives
            // 244.
            tmpKey = (100 - tmpKey) % 256;

            resultKey = key & (0xFFFFFF00FFFFFF00);
            resultKey += (tmpKey << 32);
            resultKey += subster;

            return resultKey;
        }

        private UInt64 GetByteAtIndex(UInt64 key, int index)
        {
            UInt64 mask = 0xFF;
            UInt64 b = 1;

            for (int i = 0; i < index; i++)
            {
                mask = (mask << 8) + 0xFF;
                b = b << 8;
            }
            // mask spans bytes 0..index and b is 256^index, so the quotient is byte index alone.
            return (key & mask) / (UInt64)b;
        }

        /// <summary>
        /// Replaces the low byte of key with a mixed 64-bit value, then adds key's bytes 1–7 back
        /// at their places, with carries wrapping past bit 63.
        /// </summary>
        private UInt64 OperationR()
        {
            UInt64 result = 0;
            UInt64 mask = 0;
            UInt64 unit = 1;
            UInt64 i = 0;
            UInt64 tmp;

            mask = 0xFF;
            unit = 0x100;
            UInt64 tmpKey = key & mask;
            UInt64 subRes = 0;
            UInt64 tmpLastBit = tmpKey & 0x1;

            // Rotates the byte right one bit as a 64-bit value and subtracts 1, twice: byte 0x04
            // gives 1, then 0x7FFFFFFFFFFFFFFF, before the XOR with byte 4.
            subRes = (tmpLastBit << 63) + (tmpKey >> 1) - 1;

            tmpLastBit = subRes & 0x1;
            subRes = (tmpLastBit << 63) + (subRes >> 1) - 1;
            subRes ^= GetByteAtIndex(key, 4);
            result = subRes;

            for (i = 1; i < 8; i++)
            {
                mask = (mask << 8) + 0xFF;
                tmp = (key & mask) / unit;
                result = tmp * unit + result;
                unit = (unit << 8);
            }

            return result;
        }

        // compute checking data
        private UInt64 CompressTo8Digits(UInt64 key)
        {
            UInt64 result = 0;
            UInt64 tmp = 0;
            UInt64 unit = 1;

            // Byte i mod 10 becomes decimal digit i, byte 0 giving the units; a low byte of 31
            // gives units digit 1.
            for (int i = 0; i < 8; i++)
            {
                tmp = GetByteAtIndex(key, i);
                tmp = tmp % 10;

                result += (tmp * unit);
                unit *= 10;
            }

            // A leading zero becomes 1, so 01234567 turns into 11234567 and the result always has
            // eight digits.
            if (result < 10000000)
                result += 10000000;

            return result;
        }

        public UInt64 GetKey()
        {
            key = 0;
            return GetKey(GetDynamicKey());
        }

        // compute password
        public UInt64 GetKey(UInt64 seed)
        {
            // Clearing key matters because Permutation shifts digits into it.
            key = 0;
            dynamicKey = seed;

            // Expand dynamic key
            Expansion();

            Permutation();
            UInt64 mask = 1;

            // Round i compares bit i of secretKey with key's low bit: equal selects OperationR,
            // different selects OperationS, and the value then rotates one bit left.
            for (int i = 0; i < 64; i ++)
            {
                if (((mask & secretKey) != 0) && ((key & 1) != 0))
                {
                    key = OperationR();
                }
                else if (((mask & secretKey) == 0) && ((key & 1) == 0))
                {
                    key = OperationR();
                }
                else
                {
                    key = OperationS();
                }
                
                key = CyclicShiftL(key);
                mask = mask << 1;
            }

            key = CompressTo8Digits(key);

            return key;
        }
    }
}
