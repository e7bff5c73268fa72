/*
 * Holds a settable IConcentrationHandler plus calculate, download and message-box operations, each
 * returning a Boolean and taking an optional callback that receives its result.
 */
using System;
using System.Windows;

namespace Welbetor.RCCT.Common
{
    public interface IConcentrationFunction
    {
        IConcentrationHandler ConcentrationHandler { get; set; }
        Boolean Calculate(CalculationRequest calculationRequest, Action<CalculationResponse> callback = null);
        Boolean Download(DownloadRequest downloadRequest, Action<DownloadResponse> callback = null);
        Boolean ShowMessageBox(String message, MessageBoxType messageBoxType, Action<MessageBoxResult> callback = null);
    }
}
