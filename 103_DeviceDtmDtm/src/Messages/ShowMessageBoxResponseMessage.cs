/*
 * Response carrying a MessageBoxResult, which is OK unless another value is passed. Its setter is
 * public, so it can be changed after construction.
 */
using System.Runtime.Serialization;
using System.Windows;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ShowMessageBoxResponseMessage : DtmResponseMessage
    {
        public ShowMessageBoxResponseMessage(MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            DefaultResult = defaultResult;
        }

        [DataMember]
        public MessageBoxResult DefaultResult
        {
            get;
            set;
        }
    }
}
