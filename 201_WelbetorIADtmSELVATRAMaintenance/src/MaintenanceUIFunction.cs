using System;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.UI;
using Welbetor.IA.SELVATRA.Maintenance.UI;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART
{
    /// <summary>
    /// Base class for the HART maintenance screens. Each subclass supplies its own agent, and the
    /// agent in turn provides the UI agent and the close handling.
    /// </summary>
    public abstract class MaintenanceUIFunction : AdvFunctionBaseUI
    {
        public MaintenanceUIFunction()
        {
            // Assembly resolution is set up in the constructor so that later type loads made by
            // the screens can find their dependencies.
            AssemblyResolve.Resolve();
        }

        /// <summary>
        ///     UI agent
        /// </summary>
        protected override IUserControlAgent UserControlAgent
        {
            get
            {
                return this.MaintenanceUserControlAgent;

            }
        }

        /// <summary>
        /// Maintenance user control agent
        /// </summary>
        public abstract MaintenanceUserControlAgent MaintenanceUserControlAgent { get; }

        protected override IBeginCloseOperation BeginCloseOperation
        {
            get
            {
                // Close handling is delegated to the agent, so closing a screen follows whatever
                // close operation that agent defines.
                return this.MaintenanceUserControlAgent.BeginCloseOperation;
            }
        }

        /// <summary>
        ///     Used to override and create the custom DTM's request message.
        /// </summary>
        /// <param name="invokeId">PnP: InvokeId</param>
        /// <param name="request">Advance Functions UI: request data</param>
        /// <returns>DTM Request message</returns>
        protected override AdvFuncDtmRequestMessage CreateDtmRequestMessage(Guid invokeId,
            AdvanceFunctionRequestMessage request)
        {
            return new AdvFuncDtmRequestMessage(invokeId, request);
        }

        /// <summary>
        ///     Parse the DTM's response data to the Advance Functions UI's response data.
        /// </summary>
        /// <param name="response">DTM's response</param>
        /// <returns>Advance Functions UI's response data</returns>
        protected override AdvanceFunctionResponseMessage ParseDtmResponseMessage(Fdt.Dtm.DtmResponseMessage response)
        {
            // The cast uses "as", so a response of any other type gives null, and reading Message
            // then throws a NullReferenceException.
            return (response as AdvFuncDtmResponseMessage).Message;
        }
    }
}
