namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Welbetor.IA.Rcct.Common.Utilities;           
    using Welbetor.IA.Rcct.Dtm.Message.EventMessage;

    /// <summary>
    /// Component for restore parameters.
    /// </summary>
    public class RestoreViewModel : DownloadParametersViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the RestoreViewModel class
        /// </summary>
        /// <param name="userInterfaceFunction">userInterfaceFunction</param>
        /// <param name="invokeId">Function Invoke Id</param>
        public RestoreViewModel(
            IUserInterfaceFunctionComponent userInterfaceFunction, Guid invokeId) : base(userInterfaceFunction, invokeId)
        {
        }
    }
}
