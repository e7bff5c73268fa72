using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Unmanaged callback to display a message.
    /// </summary>
    /// <param name="psHeader">Header string</param>
    /// <param name="psMessage">Message string</param>
    /// <param name="iErrorCode">DDS defined error code.</param>
    /// <param name="isBlockable">Blocking or not</param>
    /// <param name="piResponseCode">Reference to the response code</param>
    public unsafe delegate int CallBackDisplayMessage(
    sbyte* psHeader,
    sbyte* psMessage,
    int iErrorCode,
    [MarshalAs(UnmanagedType.U1)] bool isBlockable,
    int* piResponseCode
    );

    /// <summary>
    /// Unmanaged callback to edit a device value.
    /// </summary>
    /// <param name="psMethod">Method string.</param>
    /// <param name="psDesiredString">Prompting string.</param>
    /// <param name="psLabel">Label string.</param>
    /// <param name="psOldEntry">Entry string.</param>
    /// <param name="psInitializedEntry">Initial entry string.</param>
    /// <param name="usDialogIdentifier">Dialog Identifier</param>
    public unsafe delegate int CallBackEditDeviceValue(
    sbyte* psMethod,
    sbyte* psDesiredString,
    sbyte* psLabel,
    sbyte* psOldEntry,
    sbyte* psInitializedEntry,
    ushort usDialogIdentifier
    );

    /// <summary>
    /// Unmanaged callback to communicate with a HART device.
    /// </summary>
    /// <param name="dds_error">DDS defined error code.</param>
    /// <param name="bufSiz">Size of the buffer.</param>
    /// <param name="cmd">Command data.</param>
    /// <param name="byteCnt">Reference to the byte count.</param>
    /// <param name="bufPtrP">Reference to the buffer.</param>
    /// <param name="packet_id">Reference to the packet identifier.</param>
    public unsafe delegate int CallBackHartCommunication(
    int dds_error,
    short bufSiz,
    byte* cmd,
    short* byteCnt,
    byte** bufPtrP,
    uint* packet_id
    );

    /// <summary>
    /// Unmanaged callback to select an item from a menu.
    /// </summary>
    /// <param name="psHeader">Caption of a selection box</param>
    /// <param name="psSubHeader">Explanation string before showing a selection box.</param>
    /// <param name="ssItems">Numbre of items</param>
    /// <param name="pasItems">Strings of items</param>
    /// <param name="pulValidities">Reference to the validities.</param>
    /// <param name="pulSelectItem">Return selected index.</param>
    public unsafe delegate int CallBackSelectFromMenu(
    sbyte* psHeader,
    sbyte* psSubHeader,
    int ssItems,
    sbyte** pasItems,
    uint* pulValidities,
    uint* pulSelectItem
    );

    /// <summary>
    /// Managed callback to display a message.
    /// </summary>
    public delegate int DisplayMessage(
    string header,
    string message,
    int errorCode,
    [MarshalAs(UnmanagedType.U1)] bool isBlockable,
    ref int responseCode
    );

    /// <summary>
    /// Managed callback to edit a device value.
    /// </summary>
    public delegate int EditDeviceValue(
    string method,
    string desiredString,
    string label,
    ref string oldEntry,
    string initializedEntry,
    ushort dialogIdentifier
    );

    /// <summary>
    /// Managed callback to communicate with a HART device.
    /// </summary>
    public delegate int HartCommunication(
    int dds_error,
    short bufSiz,
    ref byte[] cmd,
    ref short byteCnt,
    ref byte[] buffer,
    uint packet_id
    );

    /// <summary>
    /// Managed callback to select an item from a menu.
    /// </summary>
    public delegate int SelectFromMenu(
    string header,
    string subHeader,
    string[] items,
    uint[] validities,
    ref uint selectedItem
    );
}
