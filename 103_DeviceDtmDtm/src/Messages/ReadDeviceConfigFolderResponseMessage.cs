/*
 * Response carrying a folder path string, stored exactly as the constructor receives it (null
 * included) behind a private setter.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ReadDeviceConfigFolderResponseMessage : DtmResponseMessage
    {
        public ReadDeviceConfigFolderResponseMessage(string folderpath)
        {
            FolderPath = folderpath;
        }

        [DataMember]
        public string FolderPath
        {
            get;
            private set;
        }
    }
}
