/*
 * Builds the service UI for an advanced function. The abstract base asks its subclass for display
 * and service parameters, output formats, alarm tables, chart and device information formats, and
 * packs them into ServiceVariables inside a ServiceFunctionContext. It builds one agent on first
 * use, pairing a wizard view model with a wizard view, and uses that agent for the user control
 * and for closing. Outgoing requests are wrapped in a service request message, and incoming
 * responses are unwrapped back to the advanced-function response.
 */
using System;
using System.Windows.Controls;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DPharpTI.Service.UI;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;
using Welbetor.IA.DPharpTI.Service.UI.ViewModel;
using Welbetor.IA.DPharpTI.Service.UI.Views;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.DPharpTI.Service.Datatypes;

namespace Welbetor.IA.Dtm.DPharpTI.Service.UI.HART
{
    /// <summary>
    /// Agent that carries a ServiceFunctionContext and exposes it through Context in place of the
    /// base context.
    /// </summary>
    public class ServiceUserControlAgent : UserControlAgent
    {
        private ServiceFunctionContext context;
        public ServiceUserControlAgent(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction, Func<IUserControlViewModel> vmCreator, Func<UserControl> viewCreator, ServiceFunctionContext context) : base(uiDataAccessAgent, uiFunction, vmCreator, viewCreator)
        {
            this.context = context;
        }
        public override FunctionContext Context
        {
            get { return context; }
        }
    }

    public abstract class ServiceUIFunctionBase : AdvFunctionBaseUI
    {
        private ServiceUserControlAgent serviceUserControlAgent;

        /// <summary>
        /// The base implementation of GetServiceVariables calls each of these getters, and it runs
        /// only when the agent is first built, so their results stay fixed for that agent.
        /// </summary>
        protected abstract ErrorRecordParameters GetErrorRecordParameters();
        protected abstract DisplayParameters GetServiceParameters();
        protected abstract DisplayParameters GetDisplayParameters();
        protected abstract OutputFormat GetOutputFormat();
        protected abstract OutputFormat GetOutputFormatWithServiceParameters();
        protected abstract AlarmMessageTable GetAlarmMessageTable();
        protected abstract AlarmMessageTable GetCurrentErrorMessageTable();

        protected abstract ChartViewFormat GetChartViewFormat();

        protected abstract DeviceInformationFormat GetDeviceInformationFormat();

        public virtual ServiceUserControlAgent ServiceUserControlAgent
        {
            get
            {
                // Later reads return the cached agent, so the context and view model are built
                // only on the first read.
                if (this.serviceUserControlAgent != null) return this.serviceUserControlAgent;
                var variables = GetServiceVariables();
                var context = new ServiceFunctionContext()
                {
                    Variables = variables
                };
                // The view model is created here, outside the lambda, so the creator always
                // returns this same instance, while the view creator makes a new ServiceWizardView
                // on each call.
                var sv = new ServiceWizardViewModel(new ServiceWizard());
                // This object serves as both the UI data access agent and the UI function.
                this.serviceUserControlAgent = new ServiceUserControlAgent(
                    this,
                    this,
                    () => sv,
                    () => new ServiceWizardView(),
                    context);
                return this.serviceUserControlAgent;
            }
        }

        /// <summary>
        /// Reading this property builds the service agent if it does not exist yet.
        /// </summary>
        protected override IUserControlAgent UserControlAgent
        {
            get { return this.ServiceUserControlAgent; }
        }

        /// <summary>
        /// The alarm message table and the current error message table are grouped into one
        /// RecordMessageProvider.
        /// </summary>
        protected virtual ServiceVariables GetServiceVariables()
        {
            return new ServiceVariables()
            {
                ChartViewFormat = GetChartViewFormat(),
                DeviceInformationFormat = GetDeviceInformationFormat(),
                OutputFormat = GetOutputFormat(),
                OutputFormatWithServiceParameters = GetOutputFormatWithServiceParameters(),
                RecordMessageProvider = new RecordMessageProvider()
                {
                    RecordMessageTable = GetAlarmMessageTable(),
                    CurrentErrorMessageTable = GetCurrentErrorMessageTable()
                },
                DisplayParameters = GetDisplayParameters(),
                ServiceParameters = GetServiceParameters(),
                ErrorRecordParameters = GetErrorRecordParameters()
            };
        }

        /// <summary>
        /// Taken from the agent, so reading it may also trigger the first build of the agent.
        /// </summary>
        protected override IBeginCloseOperation BeginCloseOperation
        {
            get { return this.ServiceUserControlAgent.BeginCloseOperation; }
        }

        protected override AdvFuncDtmRequestMessage CreateDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            // The invoke id is passed through unchanged, so a response can be matched to this
            // request.
            return new ServiceDtmRequestMessage(invokeId, request);
        }

        /// <summary>
        /// Unwraps the advanced-function response from the service response message of the BL.
        /// </summary>
        protected override AdvanceFunctionResponseMessage ParseDtmResponseMessage(Fdt.Dtm.DtmResponseMessage response)
        {
            // A response of any other type makes the as cast yield null, and reading Message then
            // throws a NullReferenceException.
            return (response as AdvFuncDtmResponseMessage).Message;
        }
    }
}
