using System;
using System.Linq;

using QualeNor.Model;
using QualeNor.Model.Variables;
using WPF.MVVM.Componets;

namespace QualeNor.Service.EJX910.Model.Operations
{
    /// <summary>
    /// Memory read information
    /// </summary>
    public class ReadMemoryInfo : DataErrorInfoObject
    {
        /// <summary>
        /// The text shown in the boxes and the parsed values are kept separately; only input that
        /// validates updates the parsed values.
        /// </summary>
        string editingAddress = "00000000";
        string editingLength = "1";

        uint memAddress = 0;
        byte memLength = 1;

        ReadMemoryOperation readMemoryOperation = new ReadMemoryOperation();

        /// <summary>
        /// Gets or sets the address label.
        /// </summary>
        /// <value>The address label.</value>
        public string AddressLabel { get; set; }
        /// <summary>
        /// Gets or sets the length label.
        /// </summary>
        /// <value>The length label.</value>
        public string LengthLabel { get; set; }
        /// <summary>
        /// Gets or sets the data label.
        /// </summary>
        /// <value>The data label.</value>
        public string DataLabel { get; set; }
        /// <summary>
        /// Gets or sets the variable.
        /// </summary>
        /// <value>The variable.</value>
        public MemoryVariable Variable { get; set; }

        /// <summary>
        /// Gets or sets the editing address.
        /// </summary>
        /// <value>The editing address.</value>
        public string EditingAddress
        {
            get
            {
                return this.editingAddress;
            }
            set
            {
                uint addr = 0;
                if (base.Validate("EditingAddress", () =>
                    {
                        try
                        {
                            // Hex without a prefix; the width is limited to what fits in a uint,
                            // so longer input fails validation.
                            addr = uint.Parse(value.ToString(), System.Globalization.NumberStyles.HexNumber);
                        }
                        catch (Exception)
                        {
                            return false;
                        }

                        return true;
                    }, "Value is not a valid hex number."))
                {
                    this.editingAddress = value as string; 
                    this.memAddress = addr;
                }
            }

        }
        /// <summary>
        /// Gets or sets the editing length.
        /// </summary>
        /// <value>The editing length.</value>
        public string EditingLength
        {
            get
            {
                return this.editingLength;
            }
            set
            {
                byte len = 0;
                // Two passes: first numeric, then range, so each one reports its own message.
                if (base.Validate("EditingLength", () =>
                    {
                        try
                        {
                            len = byte.Parse(value.ToString());
                        }
                        catch (Exception)
                        {
                            return false;
                        }

                        return true;
                    }, "Value is not a valid numeric."))
                {
                    if (base.Validate("EditingLength", () =>
                        {
                            // Must match the 1 to 4 range that MemoryVariable.Length accepts, or
                            // building the operation throws.
                            return (len >= 1 && len <= 4);
                        }, "Please enter a number from 1 to 4."))
                    {
                        this.editingLength = value as string;
                        this.memLength = len;
                    }
                }
            }

        }

        /// <summary>
        /// Gets or sets the memory address.
        /// </summary>
        /// <value>The memory address.</value>
        public uint MemAddress
        {
            get
            {
                return this.memAddress;
            }
            set
            {
                if (this.memAddress != value)
                {
                    this.memAddress = value;
                    // Keeps the text box in sync as an 8-digit hex string, e.g. 0x1A00 becomes
                    // "00001A00".
                    this.editingAddress = this.memAddress.ToString("X8");
                }
            }
        }
        /// <summary>
        /// Gets or sets the length of the memory.
        /// </summary>
        /// <value>The length of the memory.</value>
        public byte MemLength
        {
            get
            {
                return this.memLength;
            }
            set
            {
                if (this.memLength != value)
                {
                    this.memLength = value;
                    this.editingLength = this.memLength.ToString();
                }
            }
        }

        /// <summary>
        /// Gets the read memory operation.
        /// </summary>
        /// <value>The read memory operation.</value>
        public ReadMemoryOperation ReadMemoryOperation
        {
            get
            {
                // Rebuilt on every read so the operation always carries the latest values;
                // Variable must already be set, or this throws.
                this.readMemoryOperation.Address = this.MemAddress;
                this.readMemoryOperation.Length = this.MemLength;
                this.Variable.Length = this.MemLength;
                this.readMemoryOperation.Variable = this.Variable;

                return this.readMemoryOperation;
            }
        }
    }

}
