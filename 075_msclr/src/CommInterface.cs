using System;
using System.Collections.Generic;
using System.Linq;
using FieldDevice;

public class CommInterface
{
    /// <summary>
    /// Forwards the raw pointer unchanged; the caller owns the buffer and keeps it alive.
    /// </summary>
    public static unsafe int SetInvokeId(char* invokeId)
    {
        return ConfigKey.SetCommInvokeId(invokeId);
    }

    /// <summary>
    /// Connects this DTM to the device (the frame does this when it goes online); null disconnects.
    /// </summary>
    public static int SetDevice(Device device)
    {
        return ConfigKey.SetCommDevice(device);
    }

    /// <summary>
    /// The frame gives the logged-in user here; GetUserInfo hands out copies of it.
    /// </summary>
    public static int SetUserInfo(ManagedUserInfo userInfo)
    {
        ConfigKey.UserInfo = Copy(userInfo);
        return 0;
    }

    /// <summary>
    /// The frame gives here what CloseActiveXControlRequest calls to close the control.
    /// </summary>
    public static int SetCloseRequest(Action closeRequest)
    {
        ConfigKey.CloseRequest = closeRequest;
        return 0;
    }

    /// <summary>
    /// connected is true while the frame has a device connected; returns 0.
    /// </summary>
    public static int IsConnected(out bool connected)
    {
        connected = ConfigKey.CommDevice != null;
        return 0;
    }

    /// <summary>
    /// Reads a parameter by block tag, parameter and element name ("" for the whole parameter). On success (0)
    /// byteArray is replaced with the value read and dataLen[0] gives its length; on failure (negative: not
    /// connected, or the device refused) byteArray is null.
    /// </summary>
    public static int CommExReadFF(string strBlockTag, string strParaName, string strElemName, ref byte[] byteArray, ref short[] dataLen)
    {
        Device device = ConfigKey.CommDevice;
        byte[] value = null;
        DeviceStatus status = device == null ? DeviceStatus.UnknownParameter : device.Read(strBlockTag, strParaName, strElemName, out value);
        return ReadResult(device, status, value, ref byteArray, ref dataLen);
    }

    /// <summary>
    /// Writes the first dataLen bytes of byteArray to a parameter; 0 on success, negative when not connected or
    /// the device refused.
    /// </summary>
    public static int CommExWriteFF(string strBlockTag, string strParaName, string strElemName, byte[] byteArray, short dataLen)
    {
        Device device = ConfigKey.CommDevice;
        if (device == null || byteArray == null || dataLen < 0 || dataLen > byteArray.Length)
            return -1;
        return device.Write(strBlockTag, strParaName, strElemName, byteArray.Take(dataLen).ToArray()) == DeviceStatus.Ok ? 0 : -1;
    }

    /// <summary>
    /// Reads an FF parameter by object index and subindex, as CommExReadFF.
    /// </summary>
    public static int CommReadFF(ushort index, ushort subindex, ref byte[] byteArray, ref short[] dataLen)
    {
        Device device = ConfigKey.CommDevice;
        byte[] value = null;
        DeviceStatus status = device == null ? DeviceStatus.UnknownParameter : device.Read(index, subindex, out value);
        return ReadResult(device, status, value, ref byteArray, ref dataLen);
    }

    /// <summary>
    /// Writes an FF parameter by object index and subindex, as CommExWriteFF.
    /// </summary>
    public static int CommWriteFF(ushort index, ushort subindex, byte[] byteArray, short dataLen)
    {
        Device device = ConfigKey.CommDevice;
        if (device == null || byteArray == null || dataLen < 0 || dataLen > byteArray.Length)
            return -1;
        return device.Write(index, subindex, byteArray.Take(dataLen).ToArray()) == DeviceStatus.Ok ? 0 : -1;
    }

    /// <summary>
    /// Reads an ISA100 object attribute by index and subindex, as CommExReadFF.
    /// </summary>
    public static int CommReadISA100(ushort index, ushort subindex, ref byte[] byteArray, ref short[] dataLen)
    {
        Device device = ConfigKey.CommDevice;
        byte[] value = null;
        DeviceStatus status = device == null ? DeviceStatus.UnknownParameter : device.Read(index, subindex, out value);
        return ReadResult(device, status, value, ref byteArray, ref dataLen);
    }

    private static int ReadResult(Device device, DeviceStatus status, byte[] value, ref byte[] byteArray, ref short[] dataLen)
    {
        if (device == null || status != DeviceStatus.Ok)
        {
            byteArray = null;
            return -1;
        }
        byteArray = value;
        dataLen = new short[] { (short)value.Length };
        return 0;
    }

    /// <summary>
    /// Adds the enumeration of a parameter (text and value of each entry) to pEnumList; 0 on success, negative
    /// when not connected or the parameter has no enumeration.
    /// </summary>
    public static int GetEnumList(string strBlockTag, string strParaName, string strElemName, List<CommEnumListItem> pEnumList)
    {
        Device device = ConfigKey.CommDevice;
        List<EnumItem> items;
        if (device == null || device.GetEnumList(strBlockTag, strParaName, strElemName, out items) != DeviceStatus.Ok)
            return -1;
        pEnumList.AddRange(items.Select(item => new CommEnumListItem { strEnum = item.Text, u32Val = item.Value }));
        return 0;
    }

    /// <summary>
    /// Gives the tag of the connected device; negative, and tagName unchanged, when not connected.
    /// </summary>
    public static int GetTagName(ref string tagName)
    {
        Device device = ConfigKey.CommDevice;
        if (device == null)
            return -1;
        tagName = device.Tag;
        return 0;
    }

    /// <summary>
    /// Gives a copy of the user the frame logged in; negative, and userInfo unchanged, when the frame gave none.
    /// </summary>
    public static int GetUserInfo(ref ManagedUserInfo userInfo)
    {
        if (ConfigKey.UserInfo == null)
            return -1;
        userInfo = Copy(ConfigKey.UserInfo);
        return 0;
    }

    /// <summary>
    /// Stores a copy of the data set in the frame's database, in place of the one stored before. The database keeps
    /// text: a field given as null comes back empty.
    /// </summary>
    public static int StoreDataSet(ManagedDataSet[] DataSetArray)
    {
        if (DataSetArray == null)
            return -1;
        ConfigKey.DataSets = DataSetArray.Select(Copy).ToArray();
        return 0;
    }

    /// <summary>
    /// Gives a copy of the data set last stored; negative, and DataSetArray unchanged, when none was stored.
    /// </summary>
    public static int RestoreDataSet(ref ManagedDataSet[] DataSetArray)
    {
        if (ConfigKey.DataSets == null)
            return -1;
        DataSetArray = ConfigKey.DataSets.Select(Copy).ToArray();
        return 0;
    }

    /// <summary>
    /// Asks the frame to close the advanced-function control; negative when the frame gave no way to.
    /// </summary>
    public static int CloseActiveXControlRequest()
    {
        Action closeRequest = ConfigKey.CloseRequest;
        if (closeRequest == null)
            return -1;
        closeRequest();
        return 0;
    }

    private static ManagedUserInfo Copy(ManagedUserInfo info)
    {
        return info == null ? null : new ManagedUserInfo { Level = info.Level, Name = info.Name, ProjectName = info.ProjectName };
    }

    private static ManagedDataSet Copy(ManagedDataSet data)
    {
        return data == null ? null : new ManagedDataSet
        {
            BlockTag = data.BlockTag ?? "",
            ParaName = data.ParaName ?? "",
            ElemName = data.ElemName ?? "",
            SymbolName = data.SymbolName ?? "",
            Label = data.Label ?? "",
            Unit = data.Unit ?? "",
            DefaultParam = data.DefaultParam ?? "",
            UserInputParam = data.UserInputParam ?? "",
        };
    }
}
