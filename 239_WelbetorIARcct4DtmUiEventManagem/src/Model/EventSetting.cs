using System.Collections.Generic;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Model
{
    /// <summary>
    /// Represents setting of event.
    /// </summary>
    public class EventSetting
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventSetting"/> class.
        /// </summary>
        public EventSetting()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventSetting"/> class.
        /// </summary>
        /// <param name="behaviorName">Name of the behavior.</param>
        /// <param name="behaviourID">The behaviour identifier.</param>
        public EventSetting(string behaviorName, int behaviourID)
        {
            EventSettingName = behaviorName;
            EventSettingID = behaviourID;
        }

        /// <summary>
        /// Gets the name of the event setting.
        /// </summary>
        /// <value>
        /// The name of the event setting.
        /// </value>
        public string EventSettingName { get; internal set; }

        /// <summary>
        /// Gets the event setting identifier.
        /// </summary>
        /// <value>
        /// The event setting identifier.
        /// </value>
        public int EventSettingID { get; internal set; }

        /// <summary>
        /// Gets the list of event setting.
        /// </summary>
        /// <returns></returns>
        public List<EventSetting> GetEventSettings()
        {
            // Each setting's ID equals its index in this list, which SettingStringConverter relies
            // on to map a stored ID to its name; keep that order when adding entries.
            return new List<EventSetting>
            {
                new EventSetting("Ignore", 0),
                new EventSetting("History Only", 1),
                new EventSetting("Generate", 2),
                new EventSetting("Acknowledge", 3),
                new EventSetting("Monitor", 4),
                new EventSetting("Monitor + Acknowledge", 5)
            };
        }
    }
}
