/*
 * Pairs BeginCalculate, which takes optional progress and completion callbacks, with EndCalculate,
 * which returns the response.
 */
using System;

namespace Welbetor.RCCT.Common
{
    public interface ICalculationLogic
    {
        IAsyncResult BeginCalculate(CalculationRequest calculationRequest, ProgressCallback progressCallback = null, AsyncCallback callback = null);
        CalculationResponse EndCalculate(IAsyncResult asyncResult);
    }
}
