/*
 * Adapts the host communication layer (CommInterface) to the IAdvanceFunctionAdaptor contract that
 * advanced-function views use. It caches the device tag and user info on first read. It converts
 * between ParameterInfo and ManagedDataSet to store and restore parameter sets. It reads and
 * writes device data either by numeric index or by block tag and names. Exceptions from the host
 * are caught inside each method, so callers see an empty list, false, or a -1 return code instead.
 * Closing has two sides: RaiseClosing asks subscribers whether closing may go ahead, and Close
 * asks the host to close the control.
 */
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.FF.Functions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Welbetor.IA.AdvFunc.FF.Interfaces;

    public class AdvanceFunctionAdaptor : IAdvanceFunctionAdaptor
    {
        /// <summary>The user info</summary>
        private UserInfo userInfo;

        /// <summary>The device tag</summary>
        private string deviceTag;

        /// <summary>
        /// Gets the device tag.
        /// </summary>
        public string DeviceTag
        {
            get
            {
                // The host is asked for the tag only while the cached value is null or empty. Once
                // a non-empty tag is stored, later reads skip the host call, but if the host
                // leaves it empty, every read asks again.
                if (string.IsNullOrEmpty(this.deviceTag))
                {
                    CommInterface.GetTagName(ref this.deviceTag);
                    return this.deviceTag;
                }

                return this.deviceTag;
            }
        }

        /// <summary>
        /// Gets the user information.
        /// </summary>
        public UserInfo UserInfo
        {
            get
            {
                // The cache is filled only when GetUserInfo returns 0 with a non-null result; any
                // other return code leaves userInfo null, so the next read calls the host again
                // and a caller may receive null.
                if (this.userInfo == null)
                {
                    ManagedUserInfo managedUserInfo = new ManagedUserInfo();
                    if (CommInterface.GetUserInfo(ref managedUserInfo) == 0)
                    {
                        if (managedUserInfo != null)
                        {
                            this.userInfo = new UserInfo
                            {
                                Project = managedUserInfo.ProjectName,
                                Name = managedUserInfo.Name,
                                Level = managedUserInfo.Level
                            };
                        }
                    }
                }

                return this.userInfo;
            }
        }
        
        /// <summary>
        /// Restors the data set.
        /// </summary>
        public IEnumerable<ParameterInfo> RestorDataSet()
        {
            // A one-element array is passed by ref so the host can replace it with an array of any
            // length, or with null, which the check below handles.
            ManagedDataSet[] dataSet = { new ManagedDataSet() };
            List<ParameterInfo> managedData = new List<ParameterInfo>();
            try
            {
                CommInterface.RestoreDataSet(ref dataSet);
            }
            catch (Exception e)
            {
                
            }

            // Null elements are skipped, so the result can be shorter than the array; for example,
            // a host array of [A, null, B] yields two ParameterInfo items. If the array is null,
            // the list is returned empty.
            if (dataSet != null)
            {
                foreach (ManagedDataSet data in dataSet)
                {
                    if (data != null)
                    {
                        managedData.Add(new ParameterInfo
                        {
                            BlockTag = data.BlockTag,
                            ElementName = data.ElemName,
                            Label = data.Label,
                            ParameterName = data.ParaName,
                            SymbolName = data.SymbolName,
                            Unit = data.Unit,
                            Value = data.UserInputParam
                        });
                    }
                }
            }

            return managedData;
        }
        
        /// <summary>
        /// Stores the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        public bool StoreDataSet(IEnumerable<ParameterInfo> dataSet)
        {
            bool result = false;
            // Null or empty input never reaches the host. The method returns true only when the
            // store call completes without throwing.
            if (dataSet != null && dataSet.Count() > 0)
            {
                // Conversion drops null entries, so a non-empty set that holds only nulls still
                // reaches the host, as an empty array.
                IEnumerable<ManagedDataSet> convertedData = this.ConvertToManagedDataSet(dataSet);
                try
                {
                    CommInterface.StoreDataSet(convertedData.ToArray());
                    result = true;
                }
                catch (Exception e)
                {
                    
                }
            }

            return result;
        }

        /// <summary>
        /// Converts data set to managed data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        private IEnumerable<ManagedDataSet> ConvertToManagedDataSet(IEnumerable<ParameterInfo> dataSet)
        {
            // StoreDataSet filters out null before calling, so this branch only matters for other
            // callers.
            if (dataSet == null)
            {
                return null;
            }

            List<ManagedDataSet> convertedData = new List<ManagedDataSet>();
            foreach (ParameterInfo data in dataSet)
            {
                if (data != null)
                {
                    convertedData.Add(new ManagedDataSet
                    {
                        BlockTag = data.BlockTag,
                        ElemName = data.ElementName,
                        Label = data.Label,
                        ParaName = data.ParameterName,
                        SymbolName = data.SymbolName,
                        UserInputParam = data.Value,
                        Unit = data.Unit
                    });
                }
            }

            return convertedData;
        }

        /// <summary>
        /// Reads the device data.
        /// </summary>
        /// <param name="data">The data.</param>
        public ReadResponse ReadDeviceData(ParameterInfo data)
        {
            ReadResponse result = null;
            if (data != null)
            {
                // The read buffer is fixed at 100 bytes, and length is a one-element array passed
                // by ref so the host can report how many bytes it filled; the response takes
                // length[0].
                byte[] outputData = new byte[100];
                short[] length = { 100 };
                int returnCode = -1;
                try
                {
                    // In index mode, ParameterName and SymbolName must be decimal text within
                    // 0–65535. For example, "70000" throws an OverflowException before the host is
                    // called, so returnCode stays -1 and length stays 100.
                    if (data.IsReadByIndex)
                    {
                        var parameterName = ushort.Parse(data.ParameterName);
                        var symbolName = ushort.Parse(data.SymbolName);

                        returnCode = CommInterface.CommReadFF(parameterName, symbolName, ref outputData, ref length);
                    }
                    else
                    {
                        returnCode = CommInterface.CommExReadFF(data.BlockTag, data.ParameterName, data.ElementName, ref outputData, ref length);
                    }
                }
                catch (Exception e)
                {

                }

                // A response is built even when the call threw, so callers must check its return
                // code. Null is returned only when data is null.
                result = new ReadResponse(outputData, length[0], returnCode);
            }

            return result;
        }

        /// <summary>
        /// Writes the device data.
        /// </summary>
        /// <param name="dataItem">The data item.</param>
        /// <param name="data">The data.</param>
        /// <param name="dataLength">Length of the data.</param>
        public WriteResponse WriteDeviceData(ParameterInfo dataItem, byte[] data, short dataLength)
        {
            WriteResponse result = null;
            int returnCode = -1;
            // A null dataItem gives a null response. The data array and dataLength are passed to
            // the host as given, without checking one against the other.
            if (dataItem != null)
            {
                try
                {
                    if (dataItem.IsReadByIndex)
                    {
                        var parameterName = ushort.Parse(dataItem.ParameterName);
                        var symbolName = ushort.Parse(dataItem.SymbolName);
                        // The same ushort parsing rule as in ReadDeviceData applies; a parse
                        // failure leaves returnCode at -1.
                        returnCode = CommInterface.CommWriteFF(parameterName, symbolName, data, dataLength);
                    }
                    else
                    {
                        returnCode = CommInterface.CommExWriteFF(dataItem.BlockTag, dataItem.ParameterName, dataItem.ElementName, data, dataLength);
                    }
                }
                catch (Exception e)
                {
                    
                }

                // Like a read, a response is created even after a caught exception, carrying -1 in
                // that case.
                result = new WriteResponse(returnCode);
            }

            return result;
        }
        
        /// <summary>
        /// Close the function.
        /// </summary>
        public void Close()
        {
            try
            {

                // Close does not raise the closing event; a caller that wants subscribers to
                // confirm first must call RaiseClosing itself.
                CommInterface.CloseActiveXControlRequest();
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// The closing event.
        /// </summary>
        private event CancelEventHandler closing;
        
        /// <summary>
        /// Occurs when [closing].
        /// </summary>
        public event CancelEventHandler Closing
        {
            add
            {
                this.closing += value;
            }

            remove
            {
                this.closing -= value;
            }
        }

        /// <summary>
        /// Raises closing event.
        /// </summary>
        public bool RaiseClosing()
        {
            // With no subscribers, closing is allowed. Every handler receives the same
            // CancelEventArgs, so the value of Cancel after the last handler decides; any handler
            // can veto by setting it to true, and a later handler can clear it.
            if (this.closing != null)
            {
                var e = new CancelEventArgs(false);
                this.closing(this, e);
                return !e.Cancel;
            }

            return true;
        }

        /// <summary>The online state</summary>
        private IOnlineStateAdaptor onlineState;

        /// <summary>
        /// Gets or sets the online state.
        /// </summary>
        public IOnlineStateAdaptor OnlinState
        {
            // This is a plain holder. FunctionController.SetFunctionAdaptor assigns it, and it
            // stays null until then.
            get
            {
                return this.onlineState;
            }

            set
            {
                this.onlineState = value;
            }
        }
    }
}
