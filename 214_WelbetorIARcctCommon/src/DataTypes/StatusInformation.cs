/*
 * Pairs an event status variable name with a boolean status as a plain data contract without
 * change notification.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    [DataContract]
    public class StatusInformation
    {
        public StatusInformation()
        {
        }
        [DataMember]
        public string EventStatusDDVariable { get; set; }
        [DataMember]
        public Boolean Status { get; set; }
    }
}
