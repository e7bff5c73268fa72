/*
 * Response carrying a folder path string, set by the constructor and not changeable from outside
 * afterwards.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ReadConfigFolderResponseMessage : DtmResponseMessage
    {
        public ReadConfigFolderResponseMessage(string folderpath)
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
