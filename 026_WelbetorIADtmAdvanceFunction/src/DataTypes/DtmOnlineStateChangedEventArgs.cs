/*
 * Event arguments reporting a new DTM online state. The state is fixed by the constructor and
 * serialized as a required member, so incoming data must carry it.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(DtmOnlineState))]
    public partial class DtmOnlineStateChangedEventArgs : EventArgs
    {
        [DataMember(IsRequired = true)]
        public DtmOnlineState DtmOnlineState { get; private set; }

        public DtmOnlineStateChangedEventArgs(DtmOnlineState dtmOnlineState)
        {
            this.DtmOnlineState = dtmOnlineState;
        }

    }
}
