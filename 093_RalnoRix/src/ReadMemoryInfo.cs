/*
 * Holds the address and byte length of a memory read for data binding, implementing
 * INotifyPropertyChanged through a private helper that raises PropertyChanged with a given
 * property name whenever a handler is attached.
 */
using System.ComponentModel;

namespace RalnoRix
{
    //Read memory information class
    public class ReadMemoryInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged; //Occurs when a property value changes

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Both backing fields stay zero until a setter assigns a different value.
        /// </summary>
        private uint _memAddress;
        private byte _memLength;

        public uint MemAddress
        {
            get { return _memAddress; }
            set
            {
                if (_memAddress != value)
                {
                    _memAddress = value;
                }
            }
        }

        public byte MemLength
        {
            get { return _memLength; }
            set
            {
                if (_memLength != value)
                {
                    _memLength = value;
                }
            }
        }
    }
}
