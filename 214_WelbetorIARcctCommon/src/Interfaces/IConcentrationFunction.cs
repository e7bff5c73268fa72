/*
 * Contract for a concentration function. It shows message boxes, processes request messages with
 * an optional response callback, and links to its IConcentrationHandler.
 */
using System;
using System.Windows;
using Welbetor.IA.Rcct.BaseMessage;

namespace Welbetor.IA.Rcct.Common.Interfaces
{
    public interface IConcentrationFunction
    {
        MessageBoxResult ShowMessageBox(string message, MessageBoxType messageBoxType);

        void ProcessMessage(RcctBaseRequestMessage rcctRequestMessage, Action<RcctBaseResponseMessage> callback = null);

        IConcentrationHandler ConcentrationHandler { get; set; }
    }
}
