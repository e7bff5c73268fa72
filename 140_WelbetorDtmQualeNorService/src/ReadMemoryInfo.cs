/*
 * Holds a memory read request as an address string and a byte length; each setter assigns only
 * when the new value differs, and a change triggers nothing else.
 */
namespace Welbetor.Dtm.QualeNor.Service
{
    public class ReadMemoryInfo
    {
        private string _memAddress;
        private byte _memLength;

        #region プロパティ
        public string MemAddress
        {
            get { return _memAddress; }
            set { if (_memAddress != value) { _memAddress = value;}}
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
        #endregion
    }
}
