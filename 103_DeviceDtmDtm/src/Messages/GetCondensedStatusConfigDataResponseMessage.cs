/*
 * Response carrying a collection of condensed status entries and a communication setting, both
 * fixed at construction behind private setters.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Fdt.Dtm;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetCondensedStatusConfigDataResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Stores the given collection instance itself, so items the caller adds or removes later
        /// also show up in CondensedStatusData.
        /// </summary>
        public GetCondensedStatusConfigDataResponseMessage(ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> condensedStatusData, CondensedStatusCommunicationSetting commSetting)
        {
            CondensedStatusData = condensedStatusData;
            CommunicationSetting = commSetting;
        }

        [DataMember]
        public ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> CondensedStatusData
        {
            get;
            private set;
        }

        [DataMember]
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get;
            private set;
        }
    }
}
