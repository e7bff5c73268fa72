/*
 * Defines the integer-backed enums for event configuration: acknowledgement and device behaviors,
 * device hold behavior, and six event setting levels running from Ignore to MonitorAcknowledge.
 */
using System.Runtime.CompilerServices;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Model
{
    /// <summary>
    /// Explicit values fix the integer each member converts to.
    /// </summary>
    public enum AckBehaviors : int
    {        
        SoftwareBurnout = 0,
        AlarmOut = 1,
        Continue = 2,
    }

    public enum EventSettings : int
    {
        Ignore = 0,
        HistoryOnly = 1,
        Generate = 2,
        Acknowledge = 3,
        Monitor = 4,
        MonitorAcknowledge = 5
    }

    public enum DeviceBehaviors : int
    {
        SoftwareBurnout = 0,
        AlarmOut = 1,
        Continue = 2,
    }
    
    public enum DeviceHoldBehaviors : int
    {       
        Hold = 0,
        Continue = 1,
    }
}
