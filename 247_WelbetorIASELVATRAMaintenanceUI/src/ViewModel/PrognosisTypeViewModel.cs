/*
 * Lets the user pick one of three prognosis types, mirrors the type reported by the device, and
 * writes a chosen type to the device. When the data source reports an update, its
 * PrognosisTypeType is mapped to the list item with the same label. Each assignment recomputes
 * IsPrognosisTypeItemEdit against the PrognosisTypeItem parameter in Context.Parameters. The set
 * command only raises RefreshEventHandler. WritePrognosisType sends the request. On success, the
 * private overload first updates the data source, then the public one sets the parameter and
 * written type, recomputes the edit flag and saves rollback parameters before calling the caller's
 * callback.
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
    ///     ViewModel of prognosis type, contail items list of prognosis type
    /// </summary>
    public class PrognosisTypeViewModel : ComponentViewModelBase
    {
        #region Fields

        /// <summary>
        /// The first entry, Type_1, is the fallback when nothing is selected or a label has no
        /// match.
        /// </summary>
        private List<PrognosisTypeItem> prognosisTypeItems =
            new List<PrognosisTypeItem>(new[]
            {
                new PrognosisTypeItem(PrognosisTypeTypes.Type_1),
                new PrognosisTypeItem(PrognosisTypeTypes.Type_2),
                new PrognosisTypeItem(PrognosisTypeTypes.Type_3),
            });
        private PrognosisTypeData dataSource;
        private PrognosisTypeItem prognosisTypeItem;
        private bool isPrognosisTypeItemEdit;
        private RelayCommand setPrognosisTypeCommand;
        /// <summary>
        /// Has no initializer, so it holds the enum's default value until a write succeeds.
        /// </summary>
        private PrognosisTypeTypes wrotePrognosisTypeTypes;

        #endregion

        #region Properties

        public List<PrognosisTypeItem> PrognosisTypeItems
        {
            get { return this.prognosisTypeItems; }
            // Replacing the list affects only later label lookups. The current item is kept.
            set { this.prognosisTypeItems = value; this.RaisePropertyChanged("PrognosisTypeItems"); }
        }

        public PrognosisTypeData DataSource
        {
            get { return this.dataSource; }
            // The old source is unhooked before the new one is hooked, so only one source drives
            // updates, and reassigning the same instance leaves one subscription.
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
        /// Builds a temporary item from the device value. The PrognosisTypeItem setter replaces it
        /// with the list entry of the same label.
        /// </summary>
        private void dataSource_DataUpdatedEvent(object sender, System.EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.PrognosisTypeItem = new PrognosisTypeItem(this.DataSource.PrognosisTypeType);
            }
        }

        public override IDataUpdater DataUpdater
        {
            get
            {
                return this.DataSource;
            }
        }

        public PrognosisTypeItem PrognosisTypeItem
        {
            get
            {
                // The getter lazily defaults to the first list entry when nothing has been
                // assigned yet.
                if (this.prognosisTypeItem == null)
                {
                    this.prognosisTypeItem = this.prognosisTypeItems.First();
                }

                return this.prognosisTypeItem;
            }

            set
            {
                // The lookup uses the PrognosisTypeItems property and matches by Label, so the
                // stored item is always a list instance. A null value cannot be looked up.
                this.prognosisTypeItem = this.PrognosisTypeItems.Where(r => r.Label == value.Label).FirstOrDefault();
                // An unknown label falls back to the first entry instead of leaving the selection
                // null.
                if (this.prognosisTypeItem == null)
                {
                    this.prognosisTypeItem = this.prognosisTypeItems.First();
                }

                // The edit flag is updated before the change notification goes out.
                this.CheckPrognosisTypeItemStatus();
                this.AsyncRaisePropertyChanged("PrognosisTypeItem");
            }
        }

        public bool IsPrognosisTypeItemEdit 
        {
            get { return this.isPrognosisTypeItemEdit; }
            set
            {
                this.isPrognosisTypeItemEdit = value;
                this.AsyncRaisePropertyChanged("IsPrognosisTypeItemEdit");
            }
        }

        public void CheckPrognosisTypeItemStatus()
        {
            // The flag is false only when the selected type, cast to uint, equals the stored
            // parameter. For example, a parameter holding (uint)Type_2 with Type_2 selected gives
            // false.
            if (this.Context.Parameters.PrognosisTypeItem.Value == (uint)this.PrognosisTypeItem.ItemValue)
            {
                this.IsPrognosisTypeItemEdit = false;
            }
            else
            {
                this.IsPrognosisTypeItemEdit = true;               
            }
        } 

        #endregion

        #region Commands

        /// <summary>
        ///     Gets the command used for set prognosis type group.
        /// </summary>
        /// <value>
        ///     The set prognosis type group command.
        /// </value>
        public ICommand SetPrognosisTypeCommand
        {
            get
            {
                // Created lazily once and shared by all bindings.
                if (this.setPrognosisTypeCommand == null)
                {
                    this.setPrognosisTypeCommand = new RelayCommand(this.OnSetPrognosisType, this.OnCanSetPrognosisType);
                }

                return this.setPrognosisTypeCommand;
            }
        }

        /// <summary>
        ///     Determines whether [is can set prognosis type] [the specified parameter].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if [is can set prognosis type] [the specified parameter]; otherwise, <c>false</c>.</returns>
        public bool OnCanSetPrognosisType(object parameter)
        {
            // Also disabled while busy or when an error is reported.
            return (this.PrognosisTypeItem != null) && !this.HasError && !this.IsBusy;
        }

        /// <summary>
        ///     Executes the command set prognosis type.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void OnSetPrognosisType(object parameter)
        {
            // Only raises RefreshEventHandler. Nothing is written here.
            this.RaiseRefreshEvent();
        }

        #endregion

        public event EventHandler RefreshEventHandler;
        private void RaiseRefreshEvent()
        {
            // With no subscribers, nothing happens.
            if (this.RefreshEventHandler != null)
            {
                this.RefreshEventHandler(this, new EventArgs());
            }
        }

        public void WritePrognosisType(ExecuteActionCallback onWritten)
        {
            // By the time this callback runs, the private overload has already updated the data
            // source on success. The parameter is set before CheckPrognosisTypeItemStatus so the
            // flag turns false, and the rollback file is saved afterwards. onWritten is called
            // whatever the result.
            WritePrognosisType(this.PrognosisTypeItem.ItemValue, (r, e) =>
                {
                    if (r)
                    {
                        this.Context.Parameters.PrognosisTypeItem.Value = (uint)this.PrognosisTypeItem.ItemValue;
                        this.WrotePrognosisTypeTypes = PrognosisTypeItem.ItemValue;
                        CheckPrognosisTypeItemStatus();
                        this.Context.Parameters.WriteRollBackParameterToFile();
                    }
                    onWritten(r, e);
                });
        }

        #region private methods
        private void WritePrognosisType(PrognosisTypeTypes prognosisTypeTypes, ExecuteActionCallback onWritten)
        {
            // Converts the enum to its message type and passes 3 as the final argument.
            this.Context.ProcessMessage<Datatypes.WritePrognosisTypeRequestMessage, Datatypes.WritePrognosisTypeResponseMessage>
                        (new Datatypes.WritePrognosisTypeRequestMessage() { PrognosisTypeType = prognosisTypeTypes.ToMessageType() }, resp =>
                        {
                            resp.ExecuteResponseCallBack((r, args) =>
                                {
                                    // The data source takes the written type only when the device
                                    // reports success, before the outer callback runs.
                                    if (r)
                                    {
                                        this.DataSource.PrognosisTypeType = prognosisTypeTypes;
                                    }
                                    onWritten(r, args);
                                });
                        },
                        3);
        }
        #endregion

        #region callback
        public void OnWritePrognosisTypeToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // Both branches call OnCommunicationHasError, so every failure is handled the same
            // way.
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
        /// Clears the busy flag held on the shared Context.
        /// </summary>
        private void OnActionSequenceCompleted()
        {
            this.Context.IsBusy = false;
        }

        #endregion

        #region override methods
        /// <summary>
        /// Unhooks the update handler but keeps the data source reference.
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
        /// Last successfully written type. It raises no change notification.
        /// </summary>
        public PrognosisTypeTypes WrotePrognosisTypeTypes
        {
            get
            {
                return this.wrotePrognosisTypeTypes;
            }
            set
            {
                this.wrotePrognosisTypeTypes = value;
            }
        }
    }
}
