/*
 * Controller for a user interface function that holds the function, its id and its invoke id. It
 * reports fixed values: no identification area and null init data. SendCloseRequest passes
 * FunctionId to the CloseRequest delegate when one is set. It does so through BeginInvoke, so the
 * handler runs asynchronously and the caller does not wait.
 */
using System;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    public class UserInterfaceFunctionController : ObservableObject, IUserInterfaceFunctionController
    {
        public bool ShowIdentificationArea
        {
            get { return false; }
        }

        public IUserInterfaceFunction Function { get; set; }
        public int FunctionId { get; set; }
        public string InitData
        {
            get { return null; }
        }

        public Guid InvokeId { get; set; }

        /// <summary>
        /// Receives FunctionId when SendCloseRequest runs; while this is null, no close request is
        /// sent.
        /// </summary>
        public Action<int> CloseRequest = null;
        public void SendCloseRequest()
        {
            if (CloseRequest != null)
            {
                // No callback is passed and EndInvoke is not called here, so this method does not
                // see the handler's completion or any exception it throws.
                CloseRequest.BeginInvoke(FunctionId, null, null);
            }
        }

        public void SetCustomActions(FdtList<ApplicationSpecificActionItem> customActionItems)
        {         
        }

        public void SetDataSource(DataSource currentDataSource)
        {
        }

        public void SetModalResult(FunctionResult functionResult)
        {         
        }

        public void SetParametersSummaryState(ParametersSummaryState currentParameterSummaryState)
        {            
        }

        public void SetServiceModeActive(bool serviceModeIsActive, string description)
        {
        }

        public void SetStandardActions(FdtList<StandardActionItem> standardActionItems)
        {           
        }
    }
}
