using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
using Welbetor.IA.EJX910.Service.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.EJX910.Service.UI.ViewModel
{
    /// <summary>
    /// Common part of the service screens: reads the screen's variables from the device through the
    /// DTM business logic (bus id, read, then fetch the values) and builds the report text.
    /// </summary>
    public abstract class ServiceViewModel : ObservableObject
    {
        private string serviceOutput = string.Empty;
        private bool isBusy;

        protected FunctionContext Context { get; private set; }

        public void Initialize(FunctionContext context)
        {
            this.Context = context;
        }

        public string ServiceOutput
        {
            get { return this.serviceOutput; }
            set
            {
                this.serviceOutput = value;
                RaisePropertyChanged("ServiceOutput");
            }
        }

        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                this.isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        public ICommand ReadCommand
        {
            get { return new RelayCommand(o => Read(GetVariablesNames())); }
        }

        public ICommand CopyToClipboardCommand
        {
            get { return new RelayCommand(o => Clipboard.SetText(this.ServiceOutput ?? string.Empty)); }
        }

        public ICommand ClearCommand
        {
            get { return new RelayCommand(o => this.ServiceOutput = string.Empty); }
        }

        protected abstract List<string> GetVariablesNames();

        protected abstract bool SetVariablesValue(ParameterData value);

        protected abstract void SetFieldbus(string busId);

        protected abstract string CreateServiceOutput();

        /// <summary>
        /// Sends one batch: the bus id, a device read of the names, and the fetch of the values read.
        /// On success every value is stored and the report rebuilt; on failure a message is shown.
        /// </summary>
        public void Read(List<string> names)
        {
            this.IsBusy = true;
            this.Context.BeginProgress();
            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>
            {
                new GetBusIdRequestMessage(),
                new ReadParameterRequestMessage { Parameters = names },
                new GetParameterValueRequestMessage { Parameters = names }
            };
            this.Context.UIDataAccessAgent.ProcessMessage(requests, responses => OnUI(() =>
            {
                try
                {
                    ApplyReadResponses(responses);
                }
                finally
                {
                    this.IsBusy = false;
                    this.Context.EndProgress();
                }
            }));
        }

        /// <summary>
        /// Stores the values of a read batch and rebuilds the report; returns false (after showing
        /// the error) when the device read failed.
        /// </summary>
        public bool ApplyReadResponses(List<AdvanceFunctionResponseMessage> responses)
        {
            responses = responses ?? new List<AdvanceFunctionResponseMessage>();
            GetBusIdResponseMessage busId = responses.OfType<GetBusIdResponseMessage>().FirstOrDefault();
            ReadParameterResponseMessage read = responses.OfType<ReadParameterResponseMessage>().FirstOrDefault();
            GetParameterValueResponseMessage values = responses.OfType<GetParameterValueResponseMessage>().FirstOrDefault();
            if (busId != null)
            {
                SetFieldbus(busId.BusId);
            }
            if (read == null || !read.IsSucceed || values == null || !values.IsSucceed)
            {
                ShowError(Strings.ErrorMsg_FailedToReadParameters);
                return false;
            }
            foreach (ParameterData value in values.Values)
            {
                SetVariablesValue(value);
            }
            this.ServiceOutput = CreateServiceOutput();
            return true;
        }

        /// <summary>
        /// Writes the report text to a file.
        /// </summary>
        public bool SaveOutput(string path)
        {
            try
            {
                File.WriteAllText(path, this.ServiceOutput);
                return true;
            }
            catch (Exception)
            {
                ShowError(Strings.ErrorMsg_FailedToSaveFile);
                return false;
            }
        }

        protected void ShowError(string message)
        {
            if (this.Context != null && this.Context.UIFrame != null)
            {
                this.Context.UIFrame.ShowMessageBox(message);
            }
        }

        /// <summary>
        /// Runs the action on the view's thread when there is one, else at once.
        /// </summary>
        protected void OnUI(Action action)
        {
            if (this.Context.Dispatcher != null && !this.Context.Dispatcher.CheckAccess())
            {
                this.Context.Dispatcher.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
