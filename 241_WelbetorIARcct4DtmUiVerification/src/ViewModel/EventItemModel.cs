/*
 * Holds one event entry: a numeric value, an event number and a message. The constructor sets all
 * three, and each property can still be changed afterwards.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public class EventItemModel 
    {
        public EventItemModel(uint value, string no, string msg)
        {
            Value = value;
            EventNo = no;
            EvntMessage = msg;
        }
        public uint Value { get; set; }

        /// <summary>
        /// The event number
        /// </summary>
        public string EventNo { get; set; }

        /// <summary>
        /// event message
        /// </summary>
        public string EvntMessage { get; set; }
    }
}
