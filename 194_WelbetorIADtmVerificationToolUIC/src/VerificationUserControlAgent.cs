/*
 * Extends the advanced-function UserControlAgent with a verification-specific context created on
 * first access and reused afterwards. That context is wired to this agent's device and dataset
 * variable managers, a write-protect operation, an empty CA verification result and the CA
 * sequence provider. The base Context property returns this same object.
 */
using System.Collections.Concurrent;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.UI;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Views;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using FunctionContext = Welbetor.IA.Device.AdvFunc.UI.FunctionContext;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART
{
    public class VerificationUserControlAgent : UserControlAgent
    {
        private VerificationFunctionContext verificationContext;

        /// <summary>
        /// Each agent owns one device and one dataset variable manager, which are handed to its
        /// context.
        /// </summary>
        private IDeviceVariableManager variables = new global::Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model.DeviceVariableManager();
        private DatasetVariableManager datasetVariables = new DatasetVariableManager();

        public VerificationUserControlAgent(IUIDataAccessAgent uiDataAccessAgent,
                                                                    IUIFunction uiFunction,
                                                                    Func<IUserControlViewModel> vmCreator,
                                                                    Func<UserControl> viewCreator
            )
            : base(uiDataAccessAgent, uiFunction, vmCreator, viewCreator)
        {
        }

        public VerificationFunctionContext VerificationContext
        {
            get
            {
                if (this.verificationContext == null)
                {
                    // The field is assigned before the wiring below reads the property, so those
                    // reads return this new object instead of re-entering creation. The
                    // write-protect operation and the sequence provider receive the same instance.
                    this.verificationContext = new VerificationFunctionContext();
                   
                    VerificationContext.DeviceVariables = this.variables;
                    VerificationContext.DatasetVariables = datasetVariables;
                    VerificationContext.WriteProtect = new global::Welbetor.IA.VerificationTool.UI.WriteProtect.WriteProtectOperation(verificationContext);
                    VerificationContext.VerificationResult = new CAVerificationToolResult();
                    VerificationContext.VerficationSequenceProvider = new CAVerficationSequenceProvider(verificationContext);
                }
                return this.verificationContext;
            }
        }

        /// <summary>
        /// Framework code asking for the generic FunctionContext gets the same verification context
        /// instance.
        /// </summary>
        public override FunctionContext Context
        {
            get { return this.VerificationContext; }
        }
    }
}
