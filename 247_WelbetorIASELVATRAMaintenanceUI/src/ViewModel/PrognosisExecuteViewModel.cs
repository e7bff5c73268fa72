/*
 * Lets the user choose whether prognosis runs, from a fixed two-item list. The choice is flagged
 * as edited when it differs from the last value read from or written to the device. Device updates
 * arrive through the data source event and set both the raw value and the selected item. The set
 * command writes nothing itself; it only raises ExecuteEventHandler.
 * WritePrognosisExecutionToDevice performs the write with a caller-supplied ExecuteActionCallback
 * and, on success, syncs the data source, raw value and edit flag. ExecutionStatus shows an
 * executing label while Execute is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class PrognosisExecuteViewModel : ComponentViewModelBase
    {
        /// <summary>
        /// Not_Execute comes first, so it is the default selection and the fallback whenever no
        /// listed item matches.
        /// </summary>
        private List<PrognosisExecutionItem> prognosisExecutionItems = new List<PrognosisExecutionItem>()
            {
                new PrognosisExecutionItem(PrognosisExecutionTypes.Not_Execute),
                new PrognosisExecutionItem(PrognosisExecutionTypes.Execute)
            };
        public List<PrognosisExecutionItem> PrognosisExecutionItems
        {
            get { return this.prognosisExecutionItems; }
            set
            {
                this.prognosisExecutionItems = value;
                this.RaisePropertyChanged("PrognosisExecutionItems");
            }
        }

        private string executionStatus = string.Empty;
        private PrognosisExecutionData dataSource;
        private PrognosisExecutionItem prognosisExecutionItem;

        private bool isPrognosisExecutionItemEdit;
        public bool IsPrognosisExecutionItemEdit
        {
            get { return this.isPrognosisExecutionItemEdit; }
            set
            {
                this.isPrognosisExecutionItemEdit = value;
                this.AsyncRaisePropertyChanged("IsPrognosisExecutionItemEdit");
            }
        }



        public PrognosisExecutionData DataSource
        {
            get { return this.dataSource; }
            // Moves the DataUpdatedEvent subscription from the old source to the new one;
            // assigning null just detaches.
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

        private void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource != null)
            {
                // The raw value is set before the item. The item setter's
                // CheckPrognosisExecutionItemStatus then compares against the new device value, so
                // a device value matching a listed item leaves the edit flag false.
                this.PrognosisExecutionValue = this.DataSource.PrognosisExecution;
                // A fresh item is built from the cast value, and the setter swaps it for the list
                // entry with the same Label. The selection is therefore always an instance from
                // PrognosisExecutionItems.
                this.PrognosisExecutionItem = new PrognosisExecutionItem((PrognosisExecutionTypes)this.DataSource.PrognosisExecution);
                // The status text depends on the selected item, so it is refreshed after the
                // selection changes.
                this.AsyncRaisePropertyChanged("ExecutionStatus");
            }
        }

        /// <summary>
        /// The base class reads device data through this; it is the same object as DataSource.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get
            {
                return this.DataSource;
            }
        }

        public PrognosisExecutionItem PrognosisExecutionItem
        {
            // The first read without a selection lazily picks the first list entry.
            get
            {
                if (this.prognosisExecutionItem == null)
                {
                    this.prognosisExecutionItem = this.PrognosisExecutionItems.First();
                }
                return this.prognosisExecutionItem;
            }
            // Matching is by Label, not by reference, so a newly built item selects the equal list
            // entry; an unmatched label falls back to the first entry. The value must not be null,
            // because its Label is read.
            set
            {
                PrognosisExecutionItem currentSetPrognosisExecutionItem = value;
                var matchPrognosisExecutionItem = this.PrognosisExecutionItems
                    .Where(r => r.Label == currentSetPrognosisExecutionItem.Label)
                    .FirstOrDefault();
                if (matchPrognosisExecutionItem != null)
                {
                    this.prognosisExecutionItem = matchPrognosisExecutionItem;
                }
                else
                {
                    this.prognosisExecutionItem = this.PrognosisExecutionItems.First();
                }
                this.CheckPrognosisExecutionItemStatus();

                this.AsyncRaisePropertyChanged("PrognosisExecutionItem");
            }
        }

        /// <summary>
        /// Compares the device value with the selected item's enum value cast to uint. Equal means
        /// no pending change; anything else marks an edit.
        /// </summary>
        public void CheckPrognosisExecutionItemStatus()
        {
            if (this.prognosisExecutionValue == (uint)this.PrognosisExecutionItem.ItemValue)
            {
                this.IsPrognosisExecutionItemEdit = false;
            }
            else
            {
                this.IsPrognosisExecutionItemEdit = true;
            }
        }


        /// <summary>
        /// Command
        /// </summary>
        private RelayCommand setPrognosisExecutionCommand;

        public System.Windows.Input.ICommand SetPrognosisExecutionCommand
        {
            get
            {
                if (this.setPrognosisExecutionCommand == null)
                {
                    this.setPrognosisExecutionCommand = new RelayCommand((o) => this.OnSetPrognosisExecution(o),
                        (o) => this.OnCanSetPrognosisExecution(o));
                }
                return this.setPrognosisExecutionCommand;
            }
        }

        /// <summary>
        /// Besides the error and busy checks, a selection must exist. The getter never returns
        /// null, because it defaults to the first entry.
        /// </summary>
        public bool OnCanSetPrognosisExecution(object parameter)
        {
            return (this.PrognosisExecutionItem != null && (!this.HasError && !IsBusy));
        }

        /// <summary>
        /// Only the Execute selection yields the executing label; any other selection gives an
        /// empty string.
        /// </summary>
        public string ExecutionStatus
        {
            get
            {
                if (this.PrognosisExecutionItem.ItemValue == PrognosisExecutionTypes.Execute)
                {
                    return Resources.Resources.Label_Prognosis_Executing;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public event EventHandler ExecuteEventHandler;
        /// <summary>
        /// Sends nothing to the device; it only notifies ExecuteEventHandler subscribers.
        /// </summary>
        public void OnSetPrognosisExecution(object parameter)
        {
            this.RaiseExecuteEvent();
        }

        private void RaiseExecuteEvent()
        {
            if (this.ExecuteEventHandler != null)
            {
                this.ExecuteEventHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sends the selected item's value as uint. On success, the data source and raw value take
        /// that value and the status is refreshed. The edit check then finds them equal and clears
        /// the flag. onWrote is always called with the result.
        /// </summary>
        public void WritePrognosisExecutionToDevice(ExecuteActionCallback onWrote)
        {
            this.Context.ProcessMessage<WritePrognosisExecutionRequestMessage, WritePrognosisExecutionResponseMessage>(
                new WritePrognosisExecutionRequestMessage() { PrognosisExecutionValue = (uint)this.PrognosisExecutionItem.ItemValue },
                (resp) =>
                {
                    resp.ExecuteResponseCallBack((r, args) =>
                    {
                        if (r)
                        {
                            this.DataSource.PrognosisExecution = (uint)this.PrognosisExecutionItem.ItemValue;
                            this.AsyncRaisePropertyChanged("ExecutionStatus");
                            this.PrognosisExecutionValue = (uint)this.PrognosisExecutionItem.ItemValue;
                            CheckPrognosisExecutionItemStatus();
                        }
                        onWrote(r, args);
                    });
                });
        }

        private uint prognosisExecutionValue;
        /// <summary>
        /// The last value known from the device and the baseline for the edit flag. Setting it does
        /// not recheck the flag by itself.
        /// </summary>
        public uint PrognosisExecutionValue
        {
            get
            {
                return this.prognosisExecutionValue;
            }
            set
            {
                this.prognosisExecutionValue = value;
                this.RaisePropertyChanged("PrognosisExecutionValue");
            }
        }

        /// <summary>
        /// Public, with the shape of an ActionSequenceItem FailedAct; it reports through
        /// OnCommunicationHasError.
        /// </summary>
        public void OnWritePrognosisExecutionToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
                OnCommunicationHasError();
        }

        private void OnActionSequenceCompleted()
        {
            this.Context.IsBusy = false;
        }

        /// <summary>
        /// Detaches from the current source so it no longer holds a reference to this view model.
        /// </summary>
        public override void Dispose()
        {
            if (this.dataSource != null)
            {
                this.dataSource.DataUpdatedEvent -= this.dataSource_DataUpdatedEvent;
            }
        }
    }
}
