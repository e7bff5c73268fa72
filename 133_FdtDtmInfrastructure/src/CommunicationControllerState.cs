/*
 * Lists five communication controller states, including the in-between connecting and
 * disconnecting states.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Automation.Peers;
using System.Windows;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Internal.
    /// </summary>
    public enum CommunicationControllerState
    {
        /// <summary>
        /// First member, so it has value zero and is the enum's default.
        /// </summary>
        CommunicationNotAllowed,
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }
}
