/*
 * Serializable reply holding a single flag for whether the device is write protected; it reads
 * false until set.
 */
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    [DataContract]
    public class WriteProtectResponse
    {
        private bool mIsWriteProtected;

        [DataMember]
        public bool IsWriteProtected
        {
            get
            {
                return mIsWriteProtected;
            }
            set
            {
                mIsWriteProtected = value;
            }
        }
    }
}
