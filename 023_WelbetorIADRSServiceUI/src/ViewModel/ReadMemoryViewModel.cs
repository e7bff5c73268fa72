/*
 * Validates user-entered parameters for a memory read (a hex address and a byte length) and
 * formats the bytes read as hex text. The string properties MemAddress and MemLength record errors
 * through the base class, and they update the typed fields address and length only when the input
 * is valid. The typed Address and Length setters write back through those string setters, so the
 * text and the number stay in step. Data converts its first Length bytes into DataHex, so Length
 * must be set before Data.
 */
using System;
using System.Collections.Generic;
using WPF.MVVM.Componets;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public class ReadMemoryViewModel : DataErrorInfoObject
    {
        /// <summary>
        /// Used until a valid MemLength arrives; invalid entries leave the last valid value in
        /// place.
        /// </summary>
        private byte length = 1; // default length
        public ReadMemoryViewModel()
        {
            
        }

        #region Property
        private string memAddress;
        public string MemAddress
        {
            get
            {
                return this.memAddress;
            }
            set
            {
                uint addressVlaue = 0;
                try
                {
                    // Parses as base 16, so "1A2B" gives 0x1A2B; non-hex text or a value beyond
                    // uint's range throws and is caught below.
                    addressVlaue = Convert.ToUInt32(value.ToString(), 16);
                    // Accepts 24-bit addresses only: "FFFFFF" passes, while "1000000" adds the
                    // out-of-range error and keeps the previous address.
                    if (addressVlaue >= 0x0 && addressVlaue <= 0xFFFFFF)
                    {
                        this.RemoveDataError("MemAddress");
                        this.address = addressVlaue;
                    }
                    else
                    {
                        this.AddDataError("MemAddress", Resources.Strings.ErrorMsg_AddressOutofRange);
                    }
                }
                catch (Exception)
                {
                    this.AddDataError("MemAddress", Resources.Strings.ErrorMsg_NotHexAddress);
                }

                // The raw text is stored even when invalid, so the bound control keeps showing
                // what the user typed next to the error.
                if (this.memAddress != value)
                {
                    this.memAddress = value;
                }

                this.RaisePropertyChanged("MemAddress");
            }
        }

        private uint address;
        public uint Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
                // Writes back as six uppercase hex digits, so 0x1A2B becomes "001A2B", which is
                // then re-validated and re-notified.
                this.MemAddress = address.ToString("X6");
            }
        }

        private string memLength;
        public string MemLength
        {
            get
            {
                return this.memLength;
            }
            set
            {
                byte lengthValue = 0;
                // Decimal text only: "3" is accepted, while "300" fails the byte parse and gets
                // the not-numeric error rather than the range error.
                if (byte.TryParse(value.ToString(), out lengthValue))
                {
                    if (lengthValue >= 1 && lengthValue <= 4)
                    {
                        this.length = lengthValue;  
                        this.RemoveDataError("MemLength");
                    }
                    else
                    {
                        this.AddDataError("MemLength", Resources.Strings.ErrorMsg_InputRightLength);
                    }
                }
                else
                {
                    this.AddDataError("MemLength", Resources.Strings.ErrorMsg_NotNumericLength);
                }

                this.memLength = value;
                this.RaisePropertyChanged("MemLength");
            }
        }

        public byte Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
                // Round-trips through MemLength so the text and its validation state follow the
                // new value.
                this.MemLength = this.length.ToString();
            }
        }


        private string dataHex;
        public string DataHex
        {
            get
            {
                return dataHex;
            }
            set
            {
                dataHex = value;
                this.RaisePropertyChanged("DataHex");
            }
        }

        private List<byte> data;
        public List<byte> Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;

                String resutlt = String.Empty;
                // Loops to Length rather than data.Count, so the list needs at least Length bytes;
                // with Length 2 and bytes {0x0A, 0xFF} the result is "0AFF".
                for (int i = 0; i < this.Length; i++)
                {
                    resutlt += data[i].ToString("X2");
                }
                this.DataHex = resutlt;
            }
        }
        #endregion
    }
}
