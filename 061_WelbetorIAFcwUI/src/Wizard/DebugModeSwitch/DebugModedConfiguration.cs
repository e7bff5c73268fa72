/*
 * Carries a debug-mode on/off flag as a data contract; the configuration wrapper starts with debug
 * off and changes mode by swapping in another DebugMode.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.Wizard.DebugModeSwitch
{
    [DataContract]
    public class DebugMode
    {
        /// <summary>
        /// Readonly and set only by the constructor, so switching mode means assigning a new
        /// DebugMode instance.
        /// </summary>
        [DataMember] private readonly bool isDebugModeOn;

        public bool IsDebugModeOn
        {
            get
            {
                return isDebugModeOn;
            }

        }

        public DebugMode(bool isDebugOn)
        {
            isDebugModeOn = isDebugOn;
        }
    }

    [DataContract]    
    [XmlSerializerFormat]
    public class DebugModeConfiguration
    {
        [DataMember]
        private DebugMode debugMode;
       
        public DebugMode DebugMode
        {
            get
            {
                return debugMode;
            }

            set
            {
                debugMode = value;
            }
        }        

        public DebugModeConfiguration()
        {
            // Defaults to off, so DebugMode is never null before a setter call.
            debugMode = new DebugMode(false);
        }
    }
    
}
