/*
 * Event arguments listing changed data values, each item pairing old and new parameter data. The
 * list is set once and not checked for null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(IEnumerable<DataValueChangedItem>))]
    public partial class DataValueChangedEventArgs : EventArgs
    {
        [DataMember]
        public IEnumerable<DataValueChangedItem> Items { get; private set; }

        public DataValueChangedEventArgs(IEnumerable<DataValueChangedItem> items)
        {
            Items = items;
        }
    }
}
