/*
 * Describes one configurable setting of an event as a data contract that also notifies bindings;
 * only Value and SettingHasPendingChange raise PropertyChanged, while the other properties change
 * silently.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    [DataContract]
    public class EventSettingData : INotifyPropertyChanged
    {
        /// <summary>
        /// RCCTEventParametersInfo's getters set this to true when ParentAlarmID differs from the
        /// owner's AlarmID; nothing shown resets it.
        /// </summary>
        [DataMember]
        public bool HasParent { get; set; } 

        [DataMember]
        public int ParentAlarmID { get; set; }

        [DataMember]
        public bool IsCustomizable { get; set; }

        [DataMember]
        public int DefaultValue { get; set; }

        [DataMember]
        public bool IsApplicable { get; set; }

        private int m_Value;

        [DataMember]
        public int Value
        {
            get
            {
                return m_Value;
            }

            // Raises the notification on every assignment, even when the new value equals the old
            // one.
            set
            {
                m_Value = value;
                OnPropertyChanged("Value");
            }
        }

        [DataMember]
        public string DDVariable
        {
            get;
            set;
        }

        private bool hasPendingChange = false;

        [DataMember]
        public bool SettingHasPendingChange
        {
            get
            {
                return this.hasPendingChange;
            }

            set
            {
                this.hasPendingChange = value;
                this.OnPropertyChanged("SettingHasPendingChange");
            }
        }

        /// <summary>
        /// The event is not a data member, and NonSerialized on its backing field keeps subscribers
        /// out of binary serialization as well.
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
