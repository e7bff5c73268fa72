/*
 * Declares what a user table screen needs from its host: raw and named device reads and writes,
 * the point list, point selection and message boxes, plus the TCTableStates values that mark point
 * entries.
 */
using System;
using System.Collections.Generic;
using DragonX.CommandClient;
using System.Collections.ObjectModel;
using System.Windows;
using DragonX.TextResources.HART;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public interface ITCUserTableCommunicationFunction
    {
        byte[] CommunicationDevice(short cmd, byte[] Reqeust);
        /// <summary>
        /// responseData and dataLength are passed by ref, so the call can replace both arrays with
        /// the read result.
        /// </summary>
        int CommunincationRead(string blockTag, string paramName, string elementName, ref byte[] responseData, ref short[] dataLength);
        int CommunincationWrite(string blockTag, string paramName, string elementName, byte[] requestData, short dataLength);

        ObservableCollection<PointParameterViewModel> PointParameterList { get; set; }
        bool GetCommunicationStatus();
        void Loading();
        void UnLoading();
        void UpdateState(int index);
        int GetValidPoint();
        void UpdateView();
        bool ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon, Action<MessageBoxResult> callbackAction);
        void SetSelectedValidPointIndex(int validPoint);
        void SetDeviceValue(int index, float value_x, float value_y);
        Dictionary<string, byte[]> GetItemValue(List<string> symNames);

    }
    /// <summary>
    /// None is listed first, so it is the zero value that every unset state field holds.
    /// </summary>
    public enum TCTableStates { None, Modified, FormatError, MinMaxRangeError, DataSizeError, NotSimpleIncrease, NotNumberError }
}
