/*
 * Wraps a status composite for binding and exposes its label, status map, help text and alarm
 * number. Each node is also a collection of nodes, so it can serve as a tree, and it raises a
 * property change when Alarm changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.UI
{
    public class DiagComponent : ObservableCollection<DiagComponent>, INotifyPropertyChanged
    {
        public DiagComponent() { }

        public DiagComponent(CondensedStatusComposite component)
        {
            Component = component;
            // Only this constructor creates an empty child collection; the parameterless one
            // leaves Component and Children null.
            Children = new DiagComponent();
        }

        public CondensedStatusComposite Component { get; private set; }
        public DiagComponent Children { get; set; }


        public string Label { get { return Component.Label; } }
        public StatusMap Map { get { return Component.Status; } }


        public string Help { get { return Component.Help; } }
        public string AlarmNoString { get { return Component.AlarmNoString; } }

        public bool Alarm
        {
            get { return Component.Alarm; }
            set
            {
                // The notification is raised only when the value really changes, so setting the
                // same value again produces no event.
                if (Component.Alarm != value)
                {
                    Component.Alarm = value;

                    OnPropertyChanged("Alarm");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber removed between the check
            // and the call cannot cause a null invocation.
            var eh = PropertyChanged;

            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
