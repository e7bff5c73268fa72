/*
 * Response carrying a collection of condensed status process variables. The constructor stores the
 * caller's collection instance, so later changes made through it are visible here.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Fdt.Dtm;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ReadCondensedStatusProcessVariablesResponseMessage : DtmResponseMessage
    {
        public ReadCondensedStatusProcessVariablesResponseMessage(ObservableCollection<CondensedStatusProcessVariables> processVariables)
        {
            ProcessVariables = processVariables;
        }

        [DataMember]
        public ObservableCollection<CondensedStatusProcessVariables> ProcessVariables
        {
            get;
            private set;
        }
    }
}
