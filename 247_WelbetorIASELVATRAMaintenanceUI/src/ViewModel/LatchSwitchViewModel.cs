using System;
using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// Latch switch fragment: the user picks which data the amplifier latches (latch now or one of
    /// the alarm records); the refresh command asks the owning screen to write the choice and read
    /// the latched data again.
    /// </summary>
    public class LatchSwitchViewModel : ComponentViewModelBase
    {
        public LatchSwitchViewModel()
        {
            foreach (LatchSwitchTypes type in Enum.GetValues(typeof(LatchSwitchTypes)))
            {
                this.ampLatchItems.Add(new LatchSwitchItem(type));
            }
            // Nothing has been latched by this screen yet.
            this.selectedAmpLatchItem = this.ampLatchItems.Find(r => r.ItemValue == LatchSwitchTypes.NO_CHANGE);
        }

        /// <summary>
        /// Raised when the user asks to refresh with the selected latch switch.
        /// </summary>
        public event EventHandler RefreshEventHandler;

        /// <summary>
        /// Nothing is read for this fragment.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get { return null; }
        }

        private List<LatchSwitchItem> ampLatchItems = new List<LatchSwitchItem>();

        public List<LatchSwitchItem> AmpLatchItems
        {
            get { return this.ampLatchItems; }
        }

        private LatchSwitchItem selectedAmpLatchItem;

        public LatchSwitchItem SelectedAmpLatchItem
        {
            get { return this.selectedAmpLatchItem; }
            set
            {
                this.selectedAmpLatchItem = value;
                AsyncRaisePropertyChanged("SelectedAmpLatchItem");
                this.CheckSelectedAmpLatchItemStatus();
            }
        }

        private LatchSwitchTypes wroteLatchSwitchTypes = LatchSwitchTypes.NO_CHANGE;

        /// <summary>
        /// The latch switch last written to the device (saved with the data files).
        /// </summary>
        public LatchSwitchTypes WroteLatchSwitchTypes
        {
            get { return this.wroteLatchSwitchTypes; }
            set
            {
                this.wroteLatchSwitchTypes = value;
                AsyncRaisePropertyChanged("WroteLatchSwitchTypes");
            }
        }

        private bool isSelectedAmpLatchItemEdit;

        /// <summary>
        /// True while the selection differs from the latch switch last written.
        /// </summary>
        public bool IsSelectedAmpLatchItemEdit
        {
            get { return this.isSelectedAmpLatchItemEdit; }
            set
            {
                this.isSelectedAmpLatchItemEdit = value;
                AsyncRaisePropertyChanged("IsSelectedAmpLatchItemEdit");
            }
        }

        public void CheckSelectedAmpLatchItemStatus()
        {
            this.IsSelectedAmpLatchItemEdit = this.SelectedAmpLatchItem != null && this.SelectedAmpLatchItem.ItemValue != this.WroteLatchSwitchTypes;
        }

        private RelayCommand refreshCommand;

        public ICommand RefreshCommand
        {
            get
            {
                if (this.refreshCommand == null)
                {
                    this.refreshCommand = new RelayCommand(new Action<object>(this.OnRefresh), new Func<object, bool>(this.OnCanRefresh));
                }
                return this.refreshCommand;
            }
        }

        public bool OnCanRefresh(object parameter)
        {
            return !this.IsBusy && this.SelectedAmpLatchItem != null;
        }

        public void OnRefresh(object parameter)
        {
            if (this.RefreshEventHandler != null)
            {
                this.RefreshEventHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Writes the selected latch switch to the device.
        /// </summary>
        public void WriteLatchSwitch(ExecuteActionCallback onWritten)
        {
            this.WriteLatchSwitch(this.SelectedAmpLatchItem.ItemValue, onWritten);
        }

        /// <summary>
        /// Writes "latch now", so the device latches its latest data.
        /// </summary>
        public void WriteLatchSwitchLatest(ExecuteActionCallback onWritten)
        {
            this.WriteLatchSwitch(LatchSwitchTypes.LATCH_NOW, onWritten);
        }

        private void WriteLatchSwitch(LatchSwitchTypes type, ExecuteActionCallback onWritten)
        {
            // Both enums list the switch values in the same order.
            this.Context.ProcessMessage<Datatypes.WriteLatchSwitchRequestMessage, Datatypes.WriteLatchSwitchResponseMessage>(
                new Datatypes.WriteLatchSwitchRequestMessage() { LatchSwitch = (Datatypes.LatchSwitchTypes)type },
                resp =>
                {
                    resp.ExecuteResponseCallBack((r, args) =>
                    {
                        if (r)
                        {
                            this.WroteLatchSwitchTypes = type;
                            this.CheckSelectedAmpLatchItemStatus();
                        }
                        onWritten(r, args);
                    });
                });
        }

        public override void Dispose()
        {
        }
    }
}
