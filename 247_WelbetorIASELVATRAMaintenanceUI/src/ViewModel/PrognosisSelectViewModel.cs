/*
 * Lets the user pick a prognosis select option from a fixed list of six, keeps that choice in step
 * with device data, and writes it to the device. When the data source reports an update, its
 * PrognosisSelectType is mapped to the list item with the same label. Each time the selection is
 * assigned, IsPrognosisSelectedItemEdit is recomputed against CurrentPrognosisSelectedType in
 * Context.Parameters. The refresh command only raises PrognosisSelectChangeEventHandler.
 * WritePrognosisSelect sends the request, and on success updates the data source, the written type
 * and the stored parameter, recomputes the edit flag and saves rollback parameters before calling
 * the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    ///     ViewModel of prognosis select, contail items list of prognosis select
    /// </summary>
    public class PrognosisSelectViewModel : ComponentViewModelBase
    {
        #region Fields

        /// <summary>
        /// The order matters: the first entry, NOT_Selected, is the fallback used when nothing is
        /// selected or a label has no match.
        /// </summary>
        private List<PrognosisSelectItem> prognosisSelectItems =
            new List<PrognosisSelectItem>(new[]
            {
                new PrognosisSelectItem(PrognosisSelectTypes.NOT_Selected),
                new PrognosisSelectItem(PrognosisSelectTypes.X1),
                new PrognosisSelectItem(PrognosisSelectTypes.X2),
                new PrognosisSelectItem(PrognosisSelectTypes.SIGNAL_A),
                new PrognosisSelectItem(PrognosisSelectTypes.SIGNAL_B),
                new PrognosisSelectItem(PrognosisSelectTypes.SIGNAL_C)
            });

        private PrognosisSelectData dataSource;
        private PrognosisSelectItem prognosisSelectedItem;
        private bool isPrognosisSelectedItemEdit;
        private RelayCommand refreshPrognosisSelectedCommand;
        /// <summary>
        /// Holds NOT_Selected until a write succeeds. It records what was last written, not what is
        /// currently selected.
        /// </summary>
        private PrognosisSelectTypes wrotePrognosisSelectedTypes = PrognosisSelectTypes.NOT_Selected;

        #endregion
        #region Properties

        public List<PrognosisSelectItem> PrognosisSelectItems
        {
            get { return this.prognosisSelectItems; }
            // Replacing the list affects only later label lookups in PrognosisSelectedItem. The
            // current selection is kept as it is.
            set { this.prognosisSelectItems = value; this.RaisePropertyChanged("PrognosisSelectItems"); }
        }

        public PrognosisSelectData DataSource
        {
            get { return this.dataSource; }
            // The handler is removed from the old source before the new one is hooked, so updates
            // come from one source only. Assigning the same instance again still leaves a single
            // subscription.
            set
            {
                if (this.dataSource != null)
                {
                    this.dataSource.DataUpdatedEvent -= this.dataSource_DataUpdatedEvent;
                }

                this.dataSource = value;
                if (this.dataSource != null)
                {
                    this.dataSource.DataUpdatedEvent += this.dataSource_DataUpdatedEvent;
                }
            }
        }

        /// <summary>
        /// Builds a temporary item from the device value. The PrognosisSelectedItem setter then
        /// swaps it for the list entry with the same label.
        /// </summary>
        private void dataSource_DataUpdatedEvent(object sender, System.EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.PrognosisSelectedItem = new PrognosisSelectItem(this.DataSource.PrognosisSelectType);
            }
        }

        public override IDataUpdater DataUpdater
        {
            get
            {
                return this.DataSource;
            }
        }

        public PrognosisSelectItem PrognosisSelectedItem
        {
            get
            {
                // When nothing has been assigned yet, the getter defaults lazily to the first list
                // entry (NOT_Selected).
                if (this.prognosisSelectedItem == null)
                {
                    this.prognosisSelectedItem = this.prognosisSelectItems.First();
                }

                return this.prognosisSelectedItem;
            }

            set
            {
                // Matching is by Label, so the stored selection is always an instance from the
                // list, not the object passed in. A null value cannot be looked up.
                this.prognosisSelectedItem = this.prognosisSelectItems.Where(r => r.Label == value.Label).FirstOrDefault();
                // A label that is in no list entry falls back to the first entry rather than
                // leaving the selection null.
                if (this.prognosisSelectedItem == null)
                {
                    this.prognosisSelectedItem = this.prognosisSelectItems.First();
                }

                // The edit flag is recomputed before the change notification, so listeners see
                // both values consistent.
                this.CheckPrognosisSelectedItemStatus();
                this.AsyncRaisePropertyChanged("PrognosisSelectedItem");
            }
        }

        public bool IsPrognosisSelectedItemEdit 
        {
            get { return this.isPrognosisSelectedItemEdit; }
            set
            {
                this.isPrognosisSelectedItemEdit = value;
                this.AsyncRaisePropertyChanged("IsPrognosisSelectedItemEdit");
            }
        }

        public void CheckPrognosisSelectedItemStatus()
        {
            // The flag is false only when the selection equals the parameter, compared as uint.
            // For example, a parameter holding (uint)X1 with X1 selected gives false, and any
            // other selection gives true.
            if (this.Context.Parameters.CurrentPrognosisSelectedType.Value == (uint)this.PrognosisSelectedItem.ItemValue)
            {
                this.IsPrognosisSelectedItemEdit = false;
            }
            else
            {
                this.IsPrognosisSelectedItemEdit = true;               
            }
        }

        #endregion

        #region Commands

        /// <summary>
        ///     Gets the command used for refresh prognosis selected item.
        /// </summary>
        /// <value>
        ///     The refresh prognosis selected command.
        /// </value>
        public ICommand RefreshPrognosisSelectedCommand
        {
            get
            {
                // Created once on first access, so every binding shares one command instance.
                if (this.refreshPrognosisSelectedCommand == null)
                {
                    this.refreshPrognosisSelectedCommand = new RelayCommand(this.OnRefreshPrognosis, this.OnCanRefreshPrognosis);
                }

                return this.refreshPrognosisSelectedCommand;
            }
        }

        /// <summary>
        ///     Determines whether [is can refresh prognosis target item] [the specified parameter].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if [is can refresh prognosis target item] [the specified parameter]; otherwise, <c>false</c>.</returns>
        public bool OnCanRefreshPrognosis(object parameter)
        {
            // The command is also disabled while the view model is busy or reports an error.
            return (this.PrognosisSelectedItem != null) && !this.HasError && !this.IsBusy;
        }

        /// <summary>
        ///     Executes the command refresh prognosis.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void OnRefreshPrognosis(object parameter)
        {
            // Executing the command only notifies subscribers. It neither writes to the device nor
            // reloads anything itself.
            this.RaisePrognosisSelectChangeEvent();
        }

        #endregion

        public event EventHandler PrognosisSelectChangeEventHandler;
        private void RaisePrognosisSelectChangeEvent()
        {
            // With no subscribers, raising the event does nothing.
            if (this.PrognosisSelectChangeEventHandler != null)
            {
                this.PrognosisSelectChangeEventHandler(this, new EventArgs());
            }
        }

        public void WritePrognosisSelect(ExecuteActionCallback onWritten)
        {
            // Writes the current selection. The success steps run in order: the parameter is set
            // before CheckPrognosisSelectedItemStatus, so the edit flag turns false, and the
            // rollback file is saved last. onWritten is called on both success and failure.
            WritePrognosisSelect(this.PrognosisSelectedItem.ItemValue, (r, e) =>
                {
                    if (r)
                    {
                        this.DataSource.PrognosisSelectType = PrognosisSelectedItem.ItemValue;
                        this.WrotePrognosisSelectedTypes = PrognosisSelectedItem.ItemValue;
                        this.Context.Parameters.CurrentPrognosisSelectedType.Value = (uint)this.PrognosisSelectedItem.ItemValue;
                        CheckPrognosisSelectedItemStatus();
                        this.Context.Parameters.WriteRollBackParameterToFile();
                    }
                    onWritten(r, e);
                });
        }

        #region private methods
        private void WritePrognosisSelect(PrognosisSelectTypes prognosisSelectedTypes, ExecuteActionCallback onWritten)
        {
            // Converts the enum to its message type and passes 3 as the final argument. The
            // response outcome is forwarded to onWritten through ExecuteResponseCallBack.
            this.Context.ProcessMessage<Datatypes.WritePrognosisSelectRequestMessage, Datatypes.WritePrognosisSelectResponseMessage>
                        (new Datatypes.WritePrognosisSelectRequestMessage() { PrognosisSelectType = prognosisSelectedTypes.ToMessageType() }, resp =>
                        {
                            resp.ExecuteResponseCallBack(onWritten);
                        },
                        3);
        }
        #endregion

        #region callback
        public void OnWritePrognosisSelectToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // Either branch ends in OnCommunicationHasError, so the outcome is the same whether or
            // not a communication error is flagged.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.OnCommunicationHasError();
            }
        }

        /// <summary>
        /// Clears the shared busy flag on the Context, not on this view model.
        /// </summary>
        private void OnActionSequenceCompleted()
        {
            this.Context.IsBusy = false;
        }

        #endregion

        #region override methods
        /// <summary>
        /// Detaches the update handler. The data source reference is kept.
        /// </summary>
        public override void Dispose()
        {
            if (this.dataSource != null)
            {
                this.dataSource.DataUpdatedEvent -= this.dataSource_DataUpdatedEvent;
            }
        }
        #endregion
        /// <summary>
        /// Plain property with no change notification. It is set only after a successful write.
        /// </summary>
        public PrognosisSelectTypes WrotePrognosisSelectedTypes
        {
            get
            {
                return this.wrotePrognosisSelectedTypes;
            }
            set
            {
                this.wrotePrognosisSelectedTypes = value;
            }
        }
    }
}
