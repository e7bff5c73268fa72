namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    /// <summary>
    /// An alarm found set in a record value.
    /// </summary>
    public class DisplayAlarmMessage
    {
        public AlarmMessage Message { get; set; }
    }
}
