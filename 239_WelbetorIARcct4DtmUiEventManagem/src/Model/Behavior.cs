using System.Collections.Generic;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Model
{
    /// <summary>
    /// Represents behavior of Alarms or Reports.
    /// </summary>
    public class Behavior
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Behavior"/> class.
        /// </summary>
        public Behavior()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Behavior"/> class.
        /// </summary>
        /// <param name="behaviorName">Name of the behavior.</param>
        /// <param name="behaviourID">The behaviour identifier.</param>
        public Behavior(string behaviorName, int behaviourID)
        {
            BehaviourName = behaviorName;
            BehaviourID = behaviourID;
        }

        /// <summary>
        /// Gets the name of the behaviour.
        /// </summary>
        /// <value>
        /// The name of the behaviour.
        /// </value>
        public string BehaviourName { get; internal set; }

        /// <summary>
        /// Gets the behaviour identifier.
        /// </summary>
        /// <value>
        /// The behaviour identifier.
        /// </value>
        public int BehaviourID { get; internal set; }

        /// <summary>
        /// Gets the list of behaviours.
        /// </summary>
        /// <returns></returns>
        public List<Behavior> GetBehaviors()
        {
            // Each behaviour's ID equals its index in this list, which BehaviorStringConverter
            // relies on to map a stored ID to its name; keep that order when adding entries.
            return new List<Behavior>
            {
                new Behavior("Software burn out", 0),
                new Behavior("Alarm output", 1),
                new Behavior("Continue", 2)
            };
        }

        /// <summary>
        /// The hold list uses its own IDs starting again at 0, so an ID of 1 means "Continue" here
        /// but "Alarm output" in GetBehaviors.
        /// </summary>
        public List<Behavior> GetHoldBehaviors()
        {
            return new List<Behavior>
            {
                new Behavior("Hold", 0),
                new Behavior("Continue", 1)
            };
        }
    }
}
