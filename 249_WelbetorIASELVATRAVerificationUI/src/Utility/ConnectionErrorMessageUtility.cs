namespace Welbetor.IA.SELVATRA.Verification.UI.Utility
{
    #region << Using >>

    using System.Threading;
    using Verification.Datatypes;
    using Welbetor.IA.SELVATRA.Verification.UI.ExceptionProcess;
    using Welbetor.IA.WPF.Toolkit.Navigation;
    #endregion << Using >>

    /// <summary>
    /// This is a utility class for connection and original error messsage process.
    /// </summary>
    public static class ConnectionErrorMessageUtility
    {
        /// <summary>
        /// Show exception message and cancel the wizard.
        /// </summary>
        /// <param name="functionContext">Verification function context of input.</param>
        /// <param name="wizard">Wizard of input.</param>
        public static void ShowExceptionProcess(VerificationFunctionContext functionContext, Wizard wizard)
        {
            // The callback ignores both of its arguments. It only cancels the wizard, once
            // EnterExceptionOperation invokes it.
            functionContext.ExceptionOperation.EnterExceptionOperation((r, e) => 
            {
                wizard.Cancel();
            });
        }

        /// <summary>
        /// Show exception message and close the function.
        /// </summary> 
        /// <param name="functionContext">Verification function context of input.</param>
        public static void ShowExceptionProcessCloseApp(VerificationFunctionContext functionContext)
        {
            // The function is closed first, and busy state is cleared only after a fixed 200 ms
            // pause.
            functionContext.ExceptionOperation.EnterExceptionOperation((r, e) => 
            {
                functionContext.CloseFunction();
                // Thread.Sleep blocks whichever thread runs this callback for the full 200 ms.
                Thread.Sleep(200);
                functionContext.EndUIBusy();
                functionContext.IsBusy = false;
            });
        }

        /// <summary>
        /// Catch move timeout exception and only shwo exception message.
        /// </summary>         
        /// <param name="functionContext">Verification function context of input.</param>
        public static void OnlyShowExceptionProcess(VerificationFunctionContext functionContext)
        {
            // Only busy state is cleared here. The wizard and the function both stay open.
            functionContext.ExceptionOperation.EnterExceptionOperation((r, e) =>
            {
                functionContext.EndUIBusy();
                functionContext.IsBusy = false;
            });
        }
   }
}
