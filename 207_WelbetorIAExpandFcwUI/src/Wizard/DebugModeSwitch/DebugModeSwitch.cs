/*
 * Holds a debug-mode flag for data-contract serialization: DebugMode carries one fixed on/off
 * value, and DebugModeConfiguration wraps one instance, starting with debug off.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Welbetor.IA.Fcw.UI.Common;
using Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes;

namespace Welbetor.IA.ExpandFcw.UI.Wizard.DebugModeSwitch
{
    [DataContract]
    public class DebugMode
    {
        /// <summary>
        /// Readonly, so the value changes only by assigning a new DebugMode through
        /// DebugModeConfiguration.DebugMode.
        /// </summary>
        [DataMember]
        private readonly bool isDebugModeOn;

        public DebugMode(bool isDebugOn)
        {
            isDebugModeOn = isDebugOn;
        }

        public bool IsDebugModeOn
        {
            get { return isDebugModeOn; }
        }
    }

    [DataContract]
    [XmlSerializerFormat]
    public class DebugModeConfiguration 
    {
        [DataMember]
        private DebugMode debugMode;

        public DebugModeConfiguration() 
        {
            // Starts with debug off, so DebugMode stays non-null unless a caller assigns null.
            debugMode = new DebugMode(false);
        }

        public DebugMode DebugMode
        {
            get { return debugMode; }
            set { debugMode = value; }
        }
    }
}
