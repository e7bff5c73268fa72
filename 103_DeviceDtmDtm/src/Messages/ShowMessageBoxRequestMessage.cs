/*
 * Request carrying the text, caption, button set and icon of a WPF message box plus a function id,
 * all fixed by the constructor behind private setters.
 */
using System.Runtime.Serialization;
using System.Windows;
using Fdt.Dtm;


namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ShowMessageBoxRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Only functionId and message are required. Omitted arguments give a null caption, an OK
        /// button and MessageBoxImage.None.
        /// </summary>
        public ShowMessageBoxRequestMessage(int functionId, string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None)
        {
            FunctionId = functionId;
            Message = message;
            Caption  = caption;
            Button = button;
            Icon = icon;
        }

        [DataMember]
        public int FunctionId
        {
            get;
            private set;
        }

        [DataMember]
        public string Message
        {
            get;
            private set;
        }

        [DataMember]
        public string Caption
        {
            get;
            private set;
        }

        [DataMember]
        public MessageBoxButton Button
        {
            get;
            private set;
        }

        [DataMember]
        public MessageBoxImage Icon
        {
            get;
            private set;
        }
    }
}
