/*
 * Adds a memory read and a recover-count clear to the shared read flow. Each is sent as a single
 * request through the private Send helper. Send marks the screen busy and resets the context's
 * progress handle before sending, so a closing screen waits for the reply. When the reply arrives,
 * Send clears both on the view's thread and passes on the first response. Variables is created on
 * first use and can be overridden, and the list properties build new lists from its dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
using Welbetor.IA.EJX910.Service.Resources;
using Welbetor.IA.EJX910.Service.UI.Model;
using Welbetor.IA.EJX910.Service.UI.Model.Parameter;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.EJX910.Service.UI.ViewModel
{
    /// <summary>
    /// Service2: general data (device information, internal data, recover count, read memory) and
    /// flow data, with memory read and recover-count clear.
    /// </summary>
    public class Service2ViewModel : ServiceViewModel
    {
        protected Service2Variables variables;

        private string address = string.Empty;
        private string length = string.Empty;

        public virtual Service2Variables Variables
        {
            // Every hook below goes through this property, so an override changes the object all
            // of them use.
            get { return this.variables ?? (this.variables = new Service2Variables()); }
        }

        public List<ServiceDiaplyVariable> DetailDeviceInfos
        {
            // A new list is built from the dictionary's values on every get.
            get { return Variables.DetailDeviceInfos.Values.ToList(); }
        }

        public List<ServiceDiaplyVariable> InternalDatas
        {
            get { return Variables.InternalDatas.Values.ToList(); }
        }

        public List<ServiceDiaplyVariable> RecoverCount
        {
            get { return Variables.RecoverCount.Values.ToList(); }
        }

        public List<ServiceDiaplyVariable> ReadMemoryVariables
        {
            get { return Variables.ReadMemoryVairables.Values.ToList(); }
        }

        public virtual List<ServiceDiaplyVariable> FlowVariables
        {
            get { return Variables.FlowVairables.Values.ToList(); }
        }

        /// <summary>
        /// Memory address typed as hex (e.g. "200260").
        /// </summary>
        public string Address
        {
            get { return this.address; }
            set
            {
                this.address = value;
                RaisePropertyChanged("Address");
            }
        }

        /// <summary>
        /// Number of bytes to read, decimal.
        /// </summary>
        public string Length
        {
            get { return this.length; }
            set
            {
                this.length = value;
                RaisePropertyChanged("Length");
            }
        }

        public ICommand ReadMemoryCommand
        {
            // A new RelayCommand is returned on every get; its parameter is ignored.
            get { return new RelayCommand(o => ReadMemory()); }
        }

        public ICommand ClearRecoverCountCommand
        {
            get { return new RelayCommand(o => ClearRecoverCount()); }
        }

        protected override List<string> GetVariablesNames()
        {
            return Variables.GetVariablesNames();
        }

        protected override bool SetVariablesValue(ParameterData value)
        {
            return Variables.SetVariablesValue(value);
        }

        protected override void SetFieldbus(string busId)
        {
            Variables.Fieldbus = busId;
        }

        protected override string CreateServiceOutput()
        {
            return Variables.CreateServiceOutput();
        }

        /// <summary>
        /// Checks the typed address (hex) and length (decimal), then asks the device for that memory.
        /// </summary>
        public void ReadMemory()
        {
            uint addressValue;
            uint lengthValue;
            // Hex without a prefix in invariant culture: "200260" gives 0x200260, while "0x200260"
            // fails here and nothing is sent.
            if (!uint.TryParse(this.Address, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out addressValue))
            {
                ShowError(Strings.ErrorMsg_NotHexAddress);
                return;
            }
            // Decimal in the current culture; negative or non-numeric text stops here.
            if (!uint.TryParse(this.Length, out lengthValue))
            {
                ShowError(Strings.ErrorMsg_NotNumericLength);
                return;
            }
            // A response of any other type arrives as null and is reported as a failed read.
            Send(new ReadMemoryRequestMessage { Address = addressValue, Length = lengthValue }, response => ApplyReadMemoryResponse(response as ReadMemoryResponseMessage));
        }

        /// <summary>
        /// Shows the memory read (address and length as sent, data as hex in device order).
        /// </summary>
        public bool ApplyReadMemoryResponse(ReadMemoryResponseMessage response)
        {
            // A missing, failed or data-less response shows one error and leaves the variables
            // unchanged.
            if (response == null || !response.IsSucceed || response.Data == null)
            {
                ShowError(Strings.ErrorMsg_FailedToReadMemory);
                return false;
            }
            // Data is reversed here and again inside DecodeHex, so the hex keeps the received byte
            // order. The address shows as unpadded upper-case hex, so 0x200260 gives "200260".
            Variables.SetReadMemoryValue(response.Address.ToString("X"), response.Length.ToString(), ServiceParameterConverter.DecodeHex(response.Data.Reverse()));
            // The whole report is rebuilt, not only the memory part.
            this.ServiceOutput = CreateServiceOutput();
            return true;
        }

        /// <summary>
        /// Clears the device's auto recover count, then reads it again.
        /// </summary>
        public void ClearRecoverCount()
        {
            // Only the clear's success is checked. After that, the recover-count parameters are
            // read in one Read batch, which also fetches the bus id again.
            Send(new ClearRecoverCountRequestMessage(), response =>
            {
                ClearRecoverCountResponseMessage clear = response as ClearRecoverCountResponseMessage;
                if (clear == null || !clear.IsSucceed)
                {
                    ShowError(Strings.ErrorMsg_FailedToClearRecoverCount);
                    return;
                }
                // Distinct keeps each parameter name once, even when several displayed entries use
                // it.
                Read(Variables.RecoverCount.Values.Select(v => v.Parameter.VariableName).Distinct().ToList());
            });
        }

        private void Send(AdvanceFunctionRequestMessage request, Action<AdvanceFunctionResponseMessage> onResponse)
        {
            // Set before the request, so a close waits until the callback runs EndProgress.
            this.IsBusy = true;
            this.Context.BeginProgress();
            // OnUI moves the callback to the view's thread. EndProgress runs before the handler,
            // so a handler that throws or starts a new Read does not leave the handle reset. A
            // null list becomes a null response.
            this.Context.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage> { request }, responses => OnUI(() =>
            {
                this.IsBusy = false;
                this.Context.EndProgress();
                onResponse(responses == null ? null : responses.FirstOrDefault());
            }));
        }
    }
}
