/*
 * Runs as the wizard's first page. When the output format does not ask for a password, Initialize
 * marks the password as already accepted and goes straight to the bus ID request. Otherwise it
 * waits for the password dialog to succeed. The bus ID request goes to the data access agent. A
 * returned bus ID is stored in the shared service variables, and then the page moves on to the
 * next page.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    /// <summary>
    /// ServiceのStartのViewModel
    /// </summary>
    public class ServiceStartViewModel : ServiceBaseViewModel
    {
        private ServicePasswordViewModel passwordViewModel = null;

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public ServiceStartViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="context"></param>
        public override void Initialize(ServiceFunctionContext context)
        {
            base.Initialize(context);
            // IsShowPassWord false marks the password as satisfied and skips the dialog. True
            // leaves the dialog waiting for input.
            PasswordViewModel.IsSecurityPassword = !Variables.OutputFormat.IsShowPassWord;
            if (PasswordViewModel.IsSecurityPassword)
            {
                OnPassword();
            }
        }

        /// <summary>
        /// パスワード画面
        /// </summary>
        public ServicePasswordViewModel PasswordViewModel
        {
            get
            {
                if (passwordViewModel == null)
                {
                    // The dialog view model is created lazily, once. Its callbacks close over this
                    // page: a correct password starts the bus ID read, and cancel asks the UI
                    // frame to close the whole function.
                    passwordViewModel = new ServicePasswordViewModel()
                    {
                        PasswordResultAction = (result) =>
                        {
                            if (result)
                            {
                                OnPassword();
                            }
                        }
                        ,
                        PasswordCancelAction = () =>
                        {
                            FunctionContext.UIFrame.SendCloseRequest();
                        }
                    };
                }

                return passwordViewModel;
            }
        }
        private void OnPassword()
        {
            // One GetBusId request is sent. The callback runs when the agent answers.
            FunctionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { new GetBusIdRequestMessage() },
                (responses) =>
                {
                    // A null or empty answer leaves the page where it is. If the first response is
                    // not a bus ID response, the page still advances, and Fieldbus keeps its
                    // previous value.
                    if (responses != null && responses.Count > 0)
                    {
                        if (responses[0] is GetBusIdResponseMessage)
                        {
                            Variables.Fieldbus = (responses[0] as GetBusIdResponseMessage).BusId;
                        }
                        GoNext();
                    }
                });
        }

        public ServiceVariables Variables
        {
            get
            {
                // Throws if read before Initialize, because FunctionContext is still null then.
                return FunctionContext.Variables;
            }
        }
    }
}
