using System;

/// <summary>
/// Holds the communication settings the frame gives this DTM for its later communication calls.
/// </summary>
internal static class ConfigKey
{
    /// <summary>
    /// Invoke id of the communication channel; the buffer belongs to the caller, only the pointer is kept.
    /// </summary>
    private static unsafe char* commInvokeId;

    /// <summary>
    /// Stores the invoke id pointer as given; returns 0.
    /// </summary>
    public static unsafe int SetCommInvokeId(char* invokeId)
    {
        commInvokeId = invokeId;
        return 0;
    }

    /// <summary>
    /// The device the frame connected this DTM to; null while there is no connection.
    /// </summary>
    public static FieldDevice.Device CommDevice { get; private set; }

    public static int SetCommDevice(FieldDevice.Device device)
    {
        CommDevice = device;
        return 0;
    }

    /// <summary>
    /// The user logged in to the frame; null until the frame gives one.
    /// </summary>
    public static ManagedUserInfo UserInfo { get; set; }

    /// <summary>
    /// The data set last stored in the frame's database for this DTM; null until one is stored.
    /// </summary>
    public static ManagedDataSet[] DataSets { get; set; }

    /// <summary>
    /// Called to ask the frame to close the advanced-function control; null when the frame gave none.
    /// </summary>
    public static Action CloseRequest { get; set; }
}
