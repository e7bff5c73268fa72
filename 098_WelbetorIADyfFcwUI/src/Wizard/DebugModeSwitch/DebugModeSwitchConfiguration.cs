/*
 * Wraps one DebugModeSwitch for serialization, starting with all flags false. Because the struct
 * is read-only, changing a flag means assigning a whole new value through the property.
 */
namespace Welbetor.IA.Dyf.Fcw.UI.Wizard.DebugModeSwitch
{
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml.Serialization;

    [DataContract]
    [XmlSerializerFormat]
    public class DebugModeSwitchConfiguration
    {
        [DataMember]
        private DebugModeSwitch debugModeSwitch;

        public DebugModeSwitch DebugModeSwitch
        {
            get { return debugModeSwitch; }
            set { debugModeSwitch = value; }
        }

        public DebugModeSwitchConfiguration()
        {
            this.debugModeSwitch = new DebugModeSwitch(false, false, false);
        }
    }
}
