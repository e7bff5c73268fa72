/*
 * Plain data holder pairing a numeric event value with its number string and message text, all
 * settable after construction.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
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

        public string EventNo { get; set; }

        public string EvntMessage { get; set; }
    }
}
