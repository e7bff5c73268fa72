using System;


namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// The implement class of ICommunicationData
    /// </summary>
    public class CommunicationData : ICommunicationData
    {
        /// <summary>
        /// The sym name
        /// </summary>
        private string symName;
        
        /// <summary>
        /// The cmd
        /// </summary>
        private short cmd;
        
        /// <summary>
        /// The start bit
        /// </summary>
        private uint startBit;
        
        /// <summary>
        /// The size
        /// </summary>
        private uint size;

        /// <summary>
        /// The data
        /// </summary>
        private byte[] data;


        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationData"/> class.
        /// </summary>
        /// <param name="_symName">name of the _sym.</param>
        /// <param name="_cmd">The _CMD.</param>
        /// <param name="_startBit">The _start bit.</param>
        /// <param name="_size">The _size.</param>
        public CommunicationData(string _symName, short _cmd, uint _startBit, uint _size)
        {
            // Data is not set by the constructor and stays null until assigned.
            symName = _symName;
            cmd = _cmd;
            startBit = _startBit;
            size = _size;
        }

        /// <summary>
        /// Gets or sets the name of the sym.
        /// </summary>
        /// <value>The name of the sym.</value>
        public string SymName
        {
            get { return symName; }
            set { symName = value; }
        }

        /// <summary>
        /// Gets or sets the cmd.
        /// </summary>
        /// <value>The cmd.</value>
        public short Cmd
        {
            get { return cmd; }
            set { cmd = value; }
        }

        /// <summary>
        /// Gets or sets the start bit.
        /// </summary>
        /// <value>The start bit.</value>
        public uint StartBit
        {
            get { return startBit; }
            set { startBit = value; }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size.</value>
        public uint Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Output is tab-separated: symbol, command, start bit, size, then the data as two-digit
        /// hex per byte. The data column appears only when Data is not null, so a row may have four
        /// or five fields.
        /// </summary>
        public string TestOutput()
        {
            string output = string.Empty;
            output += SymName;
            output += "\t";
            output += Convert.ToString(Cmd);
            output += "\t";
            output += Convert.ToString(StartBit);
            output += "\t";
            output += Convert.ToString(Size);
            if (Data != null)
            {
                string temp = string.Empty;
                foreach (byte tempByte in Data)
                {
                    // Bytes are written in array order, so { 0x01, 0xAB } gives "01AB".
                    temp += tempByte.ToString("X2");
                }
                output += "\t";
                output += temp;
            }

            return output;
        }
    }
}
