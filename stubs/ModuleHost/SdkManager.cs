// Stands in for the old frame's module host: the SDK manager it hands a module in Initialize. It holds the host's
// data set (named objects with their value and standard attributes, such as the user level "__DDC__FDTUserLevel",
// the refresh time "__DDC__DynAvailTime" or the DD variables that a module displays),
// gives out ids and observers for them, makes communication servers over the field device stand-in and does the
// user interaction (private dialogs allowed; a message box is written to the console and answered with its
// default button).
namespace ModuleHost
{
    using System;
    using System.Collections.Generic;
    using FieldDevice;
    using SDKTYPELIBLib;

    public class SdkManager : ISDKManager, ISDKUserInteraction
    {
        private readonly Dictionary<string, DDObjectID> ids = new Dictionary<string, DDObjectID>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly HashSet<string> names = new HashSet<string>();

        public SdkManager(Device device, string dataPath)
        {
            Device = device;
            DDInformation = new DDInformation(dataPath, device.DeviceType);
            DDProcessing = new DDProcessing(this);
        }

        public Device Device { get; private set; }

        public ISDKDDInformation DDInformation { get; private set; }

        public ISDKDDProcessing DDProcessing { get; private set; }

        /// <summary>
        /// Adds a named object without a value, such as a write menu of the DD.
        /// </summary>
        public void AddObject(string name)
        {
            names.Add(name);
        }

        /// <summary>
        /// The communication servers made for the modules, in order.
        /// </summary>
        public List<CommServer> CommServers { get; } = new List<CommServer>();

        /// <summary>
        /// The texts of the message boxes the modules asked for.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public bool PrivateDialogs { get; set; } = true;

        /// <summary>
        /// Raised with the name of an object whose value or attribute the host changed.
        /// </summary>
        public event Action<string> ValueChanged;

        /// <summary>
        /// Sets the value of a named object of the data set.
        /// </summary>
        public void SetValue(string name, object value)
        {
            SetAttribute(name, enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE, value);
        }

        /// <summary>
        /// Sets a standard attribute of a named object (unit for SCALING, 0/1 for VALIDITY, a label for
        /// IDENTIFICATION, a state number for MEASTYP, ...), as the frame's data set holds it.
        /// </summary>
        public void SetAttribute(string name, enumSDKStdAttributeObserver attribute, object value)
        {
            values[name + "\n" + (int)attribute] = value;
            names.Add(name);
            if (ValueChanged != null)
                ValueChanged(name);
        }

        public bool TryGetValue(string name, out object value)
        {
            return TryGetAttribute(name, enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE, out value);
        }

        public bool TryGetAttribute(string name, enumSDKStdAttributeObserver attribute, out object value)
        {
            return values.TryGetValue(name + "\n" + (int)attribute, out value);
        }

        /// <summary>
        /// The id of a named object of the data set; null for a name the host does not hold.
        /// </summary>
        public ISDKDDObjectID GetObjectID(enumSDKAccessType accessType, string name)
        {
            if (name == null || !names.Contains(name))
                return null;
            DDObjectID id;
            if (!ids.TryGetValue(name, out id))
                ids[name] = id = new DDObjectID(ids.Count + 1, name);
            return id;
        }

        public ISDKObjectObserver GetObjectObserver(ISDKDDObjectID objectID)
        {
            return new ObjectObserver(this, (DDObjectID)objectID);
        }

        public ISDKCommServer CreateCommunicationObject()
        {
            var server = new CommServer(Device);
            CommServers.Add(server);
            return server;
        }

        public bool PrivateDialogEnabled()
        {
            return PrivateDialogs;
        }

        public enumSDKMessageBoxButton MessageBox(string moduleID, string text, enumSDKMessageBoxTypes type,
            enumSDKMessageBoxButtonGroup buttons, enumSDKMessageBoxButton defaultButton)
        {
            Messages.Add(text);
            Console.WriteLine("[" + moduleID + "] " + type + ": " + text);
            return defaultButton;
        }
    }
}
