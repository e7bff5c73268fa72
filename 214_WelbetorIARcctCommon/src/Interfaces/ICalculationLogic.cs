namespace Welbetor.IA.Rcct.Common.Interfaces
{
    using System;
    using BaseMessage;

    /// <summary>
    /// This follows the asynchronous Begin/End pattern. EndCalculate must receive the IAsyncResult
    /// that BeginCalculate returned.
    /// </summary>
    public interface ICalculationLogic
    {
        /// <summary>
        /// Begins the calculate.
        /// </summary>
        /// <param name="calculationRequest">Calculation reques.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="progressCallback">ProgressCallback.</param>
        /// <returns>Async object</returns>
        IAsyncResult BeginCalculate(RcctBaseRequestMessage calculationRequest, ProgressCallback progressCallback = null, AsyncCallback callback = null);

        /// <summary>
        ///  Ends the calculate.
        /// </summary>
        /// <param name="asyncResult">Ansyc result.</param>
        /// <returns>Result object.</returns>
        RcctBaseResponseMessage EndCalculate(IAsyncResult asyncResult);
    }
}
