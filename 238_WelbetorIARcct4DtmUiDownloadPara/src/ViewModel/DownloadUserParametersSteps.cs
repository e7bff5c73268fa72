using System.Security.Permissions;
using System.Windows;
using Fdt;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.ResourceLibrary;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    /// <summary>
    /// Steps the user parameters
    /// </summary>
    public enum DownloadUserParametersSteps
    {
        /// <summary>
        /// For the first step
        /// </summary>
        Step1,
        /// <summary>
        /// For the second step
        /// </summary>
        Step2,
        /// <summary>
        /// For the third step
        /// </summary>
        Step3
    }
}
