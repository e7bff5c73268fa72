/*
 * Builds the HART verification context for the shared user control agent and exposes it as the
 * agent's FunctionContext. The context is created on first access. It is then wired with the
 * variable stores, write-back parameters, and the write-protect, exception, service mode, exit and
 * user role operations, each constructed with that same context. Later reads return the one stored
 * instance, so every operation works against the same context state.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART
{
    using System;
    using System.Windows.Controls;
    using Welbetor.IA.Device.AdvFunc.UI;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
    using Welbetor.IA.Dtm.Device.AdvFunc.UI;
    using Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ServiceModel;
    using Welbetor.IA.SELVATRA.Verification.UI.ExceptionProcess;
    using Welbetor.IA.SELVATRA.Verification.UI.Model;
    using Welbetor.IA.SELVATRA.Verification.UI.UserRole;

    /// <summary>
    /// Verification user control agent.
    /// </summary>
    public class VerificationUserControlAgent : UserControlAgent
    {
        /// <summary>
        /// Null until VerificationContext is first read. After that it holds the only context this
        /// agent hands out.
        /// </summary>
        private HartVerificationFunctionContext verificationContext;

        #region public properties
        /// <summary>
        /// Verification user control agent.
        /// </summary>
        /// <param name="uiDataAccessAgent">FDT UI Data agent.</param>
        /// <param name="uiFunction">FDT UIFunction instance.</param>
        /// <param name="vmCreator">ViewModel creator.</param>
        /// <param name="viewCreator">View creator.</param>
        public VerificationUserControlAgent(
            IUIDataAccessAgent uiDataAccessAgent,
            IUIFunction uiFunction,
            Func<IUserControlViewModel> vmCreator,
            Func<UserControl> viewCreator)
            : base(uiDataAccessAgent, uiFunction, vmCreator, viewCreator)
        {
        }

        /// <summary>
        /// Gets verification function context.
        /// </summary>
        public HartVerificationFunctionContext VerificationContext
        {
            get
            {
                // Construction and wiring happen only on the first read. Later reads skip straight
                // to the return.
                if (this.verificationContext == null)
                {
                    this.verificationContext = new HartVerificationFunctionContext();
                    // Both stores are initialized with the agent's fields, so they already exist
                    // when this getter runs.
                    this.verificationContext.Variables = Variables;
                    this.verificationContext.DatasetSaveVariables = DatasetSaveVariables;
                    // Parameters must be assigned before the service mode and exit operations are
                    // built, because both receive it. VerificationExitOperation throws
                    // ArgumentNullException when given a null one.
                    this.verificationContext.Parameters = new WriteBackParameters(verificationContext);
                    this.verificationContext.WriteProtectOperator = new WriteProtect.VerificationWriteProtectOperation(
                        this.verificationContext);
                    // The exception operation and its UI are both bound to this same context.
                    this.verificationContext.ExceptionOperation = new VerificationExceptionOperation(
                        new ExceptionOperationUI(this.verificationContext), this.verificationContext);
                       
                    this.verificationContext.ServiceModeOperation = new VerificationServiceModeOperation(this.verificationContext, this.verificationContext.Parameters);
                        
                    // The exit operation reads WriteProtectOperator and UserRoleOperations from
                    // the context only when DoExit runs. UserRoleOperations is therefore assigned
                    // on the next line, before any exit can use it.
                    this.verificationContext.ExitOperation = new VerificationExitOperation(this.verificationContext, this.verificationContext.Parameters);
                    this.verificationContext.UserRoleOperations = new VerificationUserRoleOperation(this.verificationContext);
                    // Each context gets its own new VFResult.
                    this.verificationContext.VFResult = new VFResult();
                }

                return this.verificationContext;
            }
        }

        /// <summary>
        /// Gets function context.
        /// </summary>
        public override FunctionContext Context
        {
            // Reading Context through the base type creates the HART context if needed, so base
            // code and VerificationContext see the same object.
            get { return this.VerificationContext; }
        }

        /// <summary>
        /// Gets variable.
        /// </summary>
        private VariableManager Variables = new VariableManager();

        /// <summary>
        /// Gets saving variable.
        /// </summary>
        private VFDatasetVariables DatasetSaveVariables = new VFDatasetVariables();

        #endregion public properties
    }
}
