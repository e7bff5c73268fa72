/*
 * Base for UI handlers that take RCCT request messages, each holding the DTM component, DTM
 * information looked up from its product name, and an optional successor handler that links
 * handlers into a chain.
 */
using System;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler
{
    internal abstract class BaseUiHandler
    {
        protected IUserInterfaceFunctionComponent dtmComponent;
        private BaseUiHandler successor;
        private RcctDtmInfo dtmInfo;

        internal RcctDtmInfo DtmInfo
        {
            get { return dtmInfo; }
            set { dtmInfo = value; }
        }

        internal BaseUiHandler Successor
        {
            get { return successor; }
            set { successor = value; }
        }

        internal BaseUiHandler(IUserInterfaceFunctionComponent dtmComponent)
        {
            this.dtmComponent = dtmComponent;
            // Resolved once at construction; a null component or type info throws here.
            this.dtmInfo = VersionUtility.GetDtmInformation(dtmComponent.GetDtmTypeInfo().ProductName);
        }

        /// <summary>
        /// Callers may omit the callback, so implementations can receive null.
        /// </summary>
        internal abstract void ProcessMessage(RcctBaseRequestMessage rcctRequestMessage, Action<RcctBaseResponseMessage> callback = null);


        internal void SetSuccessor(BaseUiHandler uiHandler)
        {
            this.Successor = uiHandler;
        }
    }
}
