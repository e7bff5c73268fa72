using System.ComponentModel;

namespace DeviceDtm.Gui.TouchViews
{
    /// <summary>
    /// State of a menu command button (the tree button of the online view): whether the area it
    /// opens is shown and whether the button shows as selected.
    /// </summary>
    public class MenuCommandItem : INotifyPropertyChanged
    {
        private bool isVisible;
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsVisible
        {
            get { return this.isVisible; }
            set
            {
                this.isVisible = value;
                this.OnPropertyChanged("IsVisible");
            }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                this.isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
