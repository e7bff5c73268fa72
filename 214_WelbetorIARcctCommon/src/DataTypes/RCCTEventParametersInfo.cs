/*
 * Models one alarm or event of a device: its ID, type and label, the names of the variables
 * holding its status, and three EventSettingData objects for device behavior, acknowledgement
 * behavior and the event setting. Status, IsHighlight, HasPendingChange and the three setting
 * setters raise PropertyChanged for bound views, while the identity and variable-name properties
 * change without notice. Each setting getter also marks its object as having a parent when that
 * object's ParentAlarmID differs from AlarmID, so reading the property can change it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    [KnownType(typeof(EventSettingData))]
    [DataContract]
    public class RCCTEventParametersInfo : INotifyPropertyChanged
    {
        private bool m_Status;
        /// <summary>
        /// Creates the three setting objects so the getters return non-null; DataContractSerializer
        /// does not run constructors, so after deserialization the settings are whatever the data
        /// held.
        /// </summary>
        public RCCTEventParametersInfo()
        {
            DeviceBehavior = new EventSettingData();
            AckBehavior = new EventSettingData();
            EventSetting = new EventSettingData();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the settings exist before the ID is
        /// set; their ParentAlarmID stays 0.
        /// </summary>
        public RCCTEventParametersInfo(int alarmId, int alarmType, string alarmLabel) : this()
        {
            AlarmID = alarmId;
            AlarmType = alarmType;
            AlarmLabel = alarmLabel;
        }

        [DataMember]
        public string EventStatusDDVariable { get; set; }

        [DataMember]
        public string NamurStatusDDVariable { get; set; }

        [DataMember]
        public string StatusBitValue { get; set; }

        [DataMember]
        public int AlarmID { get; set; }

        [DataMember]
        public int AlarmType { get; set; }

        [DataMember]
        public string AlarmLabel { get; set; }

        private bool isHighLight = false;

        private EventSettingData deviceBehavior;

        [DataMember]
        public EventSettingData DeviceBehavior
        {
            get
            {
                // Example: with AlarmID 7 and a fresh setting whose ParentAlarmID is 0, the first
                // read sets HasParent true; the flag is never set back to false here, even if the
                // IDs later match.
                if(deviceBehavior != null && deviceBehavior.ParentAlarmID != AlarmID)
                {
                    deviceBehavior.HasParent = true;
                }

                return deviceBehavior;
            }

            set
            {
                // Replacing the object raises DeviceBehavior but does not subscribe to the new
                // object's own PropertyChanged events.
                deviceBehavior = value;
                OnPropertyChanged("DeviceBehavior");
            }
        }

        private EventSettingData ackBehavior;

        [DataMember]
        public EventSettingData AckBehavior
        {
            get
            {
                if (ackBehavior != null && ackBehavior.ParentAlarmID != AlarmID)
                {
                    ackBehavior.HasParent = true;
                }
                return ackBehavior;
            }

            set
            {
                ackBehavior = value;
                OnPropertyChanged("AckBehavior");
            }
        }

        private EventSettingData eventSetting;

        [DataMember]
        public EventSettingData EventSetting
        {
            get
            {
                if (eventSetting != null && eventSetting.ParentAlarmID != AlarmID)
                {
                    eventSetting.HasParent = true;
                }
                return eventSetting;
            }

            set
            {
                eventSetting = value;
                OnPropertyChanged("EventSetting");
            }
        }

        [DataMember]
        public bool Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }

        }

        [DataMember]
        public NE107Statuses NE107Status
        {
            get;
            set;
        }

        [DataMember]
        public bool IsOnline
        {
            get;
            set;
        }

        [DataMember]
        public bool IsHighlight
        {
            get
            {
                return isHighLight;
            }

            set
            {
                isHighLight = value;
                OnPropertyChanged("IsHighlight");
            }
        }

        private bool hasPendingChange = false;

        [DataMember]
        public bool HasPendingChange
        {
            get
            {
                return this.hasPendingChange;
            }

            set
            {
                this.hasPendingChange = value;
                this.OnPropertyChanged("HasPendingChange");
            }
        }

        /// <summary>
        /// NonSerialized keeps handlers out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
        }
    }
}
