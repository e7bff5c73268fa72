/*
 * Serializable event message carrying one step of a running method's contents: a title, a text and
 * the fields for that kind of step. Three constructors fill three separate field groups: an
 * acknowledgement and return pair, a variable edit (name, value, unit, input type), or a selection
 * (list, bit values, answer). Fields outside the chosen group stay null or zero. Each constructor
 * also records the given MethodType in ContentsType. Every serialized property except B_NoAck and
 * IsMethodAborted can be set only through a constructor.
 */
namespace DeviceDtm.Dtm.Messages {
    using System;
    using Fdt.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class MethodContentsUpdateMessage : DtmEventMessage {
        /// <summary>
        /// Message form: NoAck and RetVal are stored as given, and Vari, Val, Unit, SelectList and
        /// BitValue stay null while Type and Answer stay 0.
        /// </summary>
        public MethodContentsUpdateMessage(MethodType type, string title, string text, int noAck, int retVal) {
            this.ContentsType = type;
            this.Title = title;
            this.Text = text;
            this.NoAck = noAck;
            this.RetVal = retVal;
        }
        /// <summary>
        /// Edit form: the value travels as a string with its unit and a ushort input type, and
        /// NoAck, RetVal and the selection fields keep their defaults.
        /// </summary>
        public MethodContentsUpdateMessage(MethodType type, string title, string text, string vari, string val,
            string unit, ushort _type) {
            this.ContentsType = type;
            this.Title = title;
            this.Text = text;
            this.Vari = vari;
            this.Val = val;
            this.Unit = unit;
            this.Type = _type;
        }

        /// <summary>
        /// Selection form: selList and bitValue are kept as the same array references, so later
        /// changes to the caller's arrays show through, and answer is stored unchanged.
        /// </summary>
        public MethodContentsUpdateMessage(MethodType type, string title, string text, string[] selList,
            uint[] bitValue, uint answer) {
            this.ContentsType = type;
            this.Title = title;
            this.Text = text;
            this.SelectList = selList;
            this.BitValue = bitValue;
            this.Answer = answer;
        }

        [DataMember]
        public string Title { get; private set; }
        [DataMember]
        public string Text { get; private set; }
        [DataMember]
        public MethodType ContentsType { get; private set; }
        /// <summary>
        /// Integer flag set only by the first constructor; it is separate from the bool B_NoAck,
        /// which no constructor sets.
        /// </summary>
        [DataMember]
        public int NoAck { get; private set; }
        [DataMember]
        public int RetVal { get; private set; }

        /// <summary>
        /// True when the method shows the message without waiting for an acknowledgement (bNoAck
        /// of the display call). False unless the sender sets it.
        /// </summary>
        [DataMember]
        public bool B_NoAck { get; set; }

        /// <summary>
        /// True once the running method has been aborted. False unless the sender sets it.
        /// </summary>
        [DataMember]
        public bool IsMethodAborted { get; set; }
        [DataMember]
        public string Vari { get; private set; }
        [DataMember]
        public string Val { get; private set; }
        [DataMember]
        public string Unit { get; private set; }
        [DataMember]
        public UInt16 Type { get; private set; }
        [DataMember]
        public string[] SelectList { get; private set; }
        [DataMember]
        public UInt32 Answer { get; private set; }
        [DataMember]
        public UInt32[] BitValue { get; private set; }
    }
}
