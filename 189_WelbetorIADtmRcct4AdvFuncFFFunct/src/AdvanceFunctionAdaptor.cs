/*
 * Connects the advanced-function view to the static CommInterface device calls. It converts
 * between ParameterInfo and ManagedDataSet, wraps raw reads and writes in ReadResponse and
 * WriteResponse, and passes closing and online-state signals through to the view. Exceptions from
 * CommInterface are swallowed, so failures show up as empty lists, -1 result codes, null or false
 * rather than as throws. Each FunctionController owns one instance and passes it to the view
 * constructor. It fills OnlinState in SetFunctionAdaptor and calls RaiseClosing from
 * CloseQualeNor. The device tag and user details are fetched on first read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvFunc.FF.Interfaces;
using System.ComponentModel;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions
{
    /// <summary>
    /// AdvanceFunctionAdaptor
    /// Must have interface, has 5 kinds of basic method
    /// 1. Read/Write Device : 
    /// 2. Get DataSet: Read device current data according with device parameter array in advance function.
    /// 3. Set Dataset: Write DataSet Parameter array to device.
    /// 4. Close: Release Resouce
    /// 5. Closing Event: raise when advanced closing
    /// </summary>
    public class AdvanceFunctionAdaptor : IAdvanceFunctionAdaptor
    {
        /// <summary>
        /// Cached user details. This stays null until GetUserInfo returns 0 with a non-null record,
        /// so a failed lookup is tried again on the next UserInfo read.
        /// </summary>
        private UserInfo userInfo;
        /// <summary>
        /// Cached device tag. While it is null or empty, DeviceTag asks CommInterface again on
        /// every read.
        /// </summary>
        private string deviceTag;
        /// <summary>
        /// Private backing delegate for Closing, so that RaiseClosing can invoke it and read the
        /// CancelEventArgs the handlers share.
        /// </summary>
        private CancelEventHandler closing;
        /// <summary>
        /// Set through OnlinState by FunctionController.SetFunctionAdaptor. It is null before that
        /// call, so readers must check for null.
        /// </summary>
        private IOnlineStateAdaptor onlineState;

        /// <summary>
        /// Provied current device Tag
        /// </summary>
        public string DeviceTag
        {
            get
            {
                if(string.IsNullOrEmpty(deviceTag))
                {
                    // GetTagName fills deviceTag through ref and its return code is ignored. If it
                    // leaves the tag empty, this getter returns the empty value and queries again
                    // next time.
                    CommInterface.GetTagName(ref deviceTag);
                    return deviceTag;
                }
                return deviceTag;
            }
        }

        public UserInfo UserInfo
        {
            get
            {
                if(userInfo == null)
                {
                    ManagedUserInfo info = new ManagedUserInfo();
                    // Only a zero return with a non-null record is cached. Any other outcome makes
                    // this getter return null.
                    if(CommInterface.GetUserInfo(ref info) == 0)
                    {
                        if(info != null)
                        {
                            userInfo = new UserInfo
                            {
                                Project = info.ProjectName,
                                Name = info.Name,
                                Level = info.Level
                            };
                        }
                    }
                }

                return userInfo;
            }
        }

        /// <summary>
        /// Get DataSet from Device
        /// </summary>
        public IEnumerable<ParameterInfo> RestorDataSet()
        {
            // One slot holding null. If RestoreDataSet throws or leaves the array unchanged, that
            // null slot is skipped and an empty list is returned.
            var dataSets = new ManagedDataSet[1];
            var dataSetList = new List<ParameterInfo>();
            try
            {
                // The return code is ignored and any exception is swallowed. The ref array is the
                // only output used.
                CommInterface.RestoreDataSet(ref dataSets);
            }
            catch(Exception)
            {
            }

            if(dataSets != null)
            {
                foreach (ManagedDataSet dataSetItem in dataSets)
                {
                    if(dataSetItem != null)
                    {
                        dataSetList.Add(new ParameterInfo
                        {
                            BlockTag = dataSetItem.BlockTag,
                            ElementName = dataSetItem.ElemName,
                            Label = dataSetItem.Label,
                            ParameterName = dataSetItem.ParaName,
                            SymbolName = dataSetItem.SymbolName,
                            Unit = dataSetItem.Unit,
                            Value = dataSetItem.UserInputParam
                        });
                    }
                }
            }
            // Never null. Entries keep the order of the device array, with null entries left out.
            return dataSetList;
        }

        /// <summary>
        /// Set Item Data to Device
        /// </summary>
        /// <param name="dataSet">data set to store</param>
        /// <returns>result</returns>
        public bool StoreDataSet(IEnumerable<ParameterInfo> dataSet)
        {
            // Set only when the store call completes without throwing.
            bool isWriteSucceed = false;
            //Transform IEnumerable<ParameterInfo> to ManagedDataSet[], and store it.
            int dataSetCount= dataSet == null ? 0 : dataSet.Count();
            // A null or empty input returns false without touching the device. Count() enumerates
            // the sequence once, and ConvertToManagedDataSet enumerates it a second time.
            if (dataSetCount > 0)
            {
                IEnumerable<ManagedDataSet> realDataSets = ConvertToManagedDataSet(dataSet);
                try
                {
                    // True here means only that no exception was thrown, because the returned code
                    // is not checked. If every item was null, an empty array is stored and true is
                    // still returned.
                    CommInterface.StoreDataSet(realDataSets.ToArray());
                    isWriteSucceed = true;
                }
                catch(Exception)
                {}
            }

            return isWriteSucceed;
        }

        /// <summary>
        /// Copies field by field: ElementName to ElemName, ParameterName to ParaName, Value to
        /// UserInputParam. Null items are dropped, and null is returned only for a null input.
        /// </summary>
        private IEnumerable<ManagedDataSet> ConvertToManagedDataSet(IEnumerable<ParameterInfo> dataSet)
        {
            if(dataSet == null)
            {
                return null;
            }

            var managedDataSets = new List<ManagedDataSet>();
            foreach (ParameterInfo data in dataSet)
            {
                if(data != null)
                {
                    managedDataSets.Add(new ManagedDataSet
                    {
                        BlockTag = data.BlockTag,
                        ElemName = data.ElementName,
                        Label = data.Label,
                        ParaName = data.ParameterName,
                        SymbolName = data.SymbolName,
                        UserInputParam = data.Value,
                        Unit=data.Unit
                    });
                }
            }

            return managedDataSets;
        }

        /// <summary>
        /// Provied read data interface.
        /// </summary>
        /// <param name="data">parameter to read</param>
        public ReadResponse ReadDeviceData(ParameterInfo data)
        {
            ReadResponse responseData = null;
            if(data != null)
            {
                // The call may replace both the buffer and the length through ref. If it throws,
                // the response carries this untouched 100-byte buffer, length 100 and result -1.
                byte[] MessageFromDevice = new byte[100];
                short[] dataLength = new short[]{ 100 };
                int nResult = -1;
                try
                {
                    // Named access passes the three strings as they are. Index access reads
                    // BlockTag as a number and ParameterName as a number added to it.
                    if (!data.IsReadByIndex)
                    {
                        nResult = CommInterface.CommExReadFF(data.BlockTag, data.ParameterName, data.ElementName, ref MessageFromDevice, ref dataLength);
                    }
                    else
                    {
                        // Example: BlockTag "1000" and ParameterName "5" give index 1005. The int
                        // sum is cast to ushort without a check, so 65535 + 2 wraps to 1. Text
                        // that is not numeric or is out of range throws, is caught, and leaves
                        // nResult at -1.
                        var index = (ushort)(ushort.Parse(data.BlockTag) + ushort.Parse(data.ParameterName));
                        // A null or empty element name means sub-index 0.
                        var subIndex = string.IsNullOrEmpty(data.ElementName) ? (ushort)0 : ushort.Parse(data.ElementName);
                        nResult = CommInterface.CommReadFF(index, subIndex, ref MessageFromDevice, ref dataLength);
                    }
                }
                catch (Exception)
                { }

                // Only the first entry of dataLength is passed on as the length.
                responseData = new ReadResponse(MessageFromDevice, dataLength[0], nResult);
            }

            // Null only when data is null.
            return responseData;
        }

        /// <summary>
        /// Provied write data interface.
        /// </summary>
        /// <param name="dataItem">parameter to write</param>
        /// <param name="data">written data</param>
        /// <param name="dataLength">data length</param>
        public WriteResponse WriteDeviceData(ParameterInfo dataItem, byte[] data, short dataLength)
        {
            WriteResponse writeRespond = null;
            int nResult = -1;
            if (dataItem != null)
            {
                try
                {
                    if (!dataItem.IsReadByIndex)
                    {
                        nResult = CommInterface.CommExWriteFF(dataItem.BlockTag, dataItem.ParameterName, dataItem.ElementName, data, dataLength);
                    }
                    else
                    {
                        //convert index and sub index
                        var index = (ushort)(ushort.Parse(dataItem.BlockTag) + ushort.Parse(dataItem.ParameterName));
                        // Uses the same index rule as ReadDeviceData. A parse error is caught, and
                        // the response then reports -1.
                        var subIndex = string.IsNullOrEmpty(dataItem.ElementName) ? (ushort)0 : ushort.Parse(dataItem.ElementName);
                        nResult = CommInterface.CommWriteFF(index, subIndex, data, dataLength);
                    }
                }
                catch (Exception)
                { }

                // Carries the raw code from CommInterface, or -1 if the call threw.
                writeRespond = new WriteResponse(nResult);
            }

            // Null only when dataItem is null. The data and dataLength arguments are passed
            // through unchanged.
            return writeRespond;
        }

        /// <summary>
        /// Close Interface
        /// </summary>
        public void Close()
        {
            try
            {
                // The return code is ignored and exceptions are swallowed, so Close never reports
                // a failure.
                CommInterface.CloseActiveXControlRequest();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closing Event
        /// </summary>
        public event CancelEventHandler Closing
        {
            add
            {
                closing += value;
            }
            remove
            {
                closing -= value;
            }
        }

        /// <summary>
        /// Raise Close Event.
        /// </summary>
        public bool RaiseClosing()
        {
            // Returns true when closing may go ahead. Every handler sees the same CancelEventArgs,
            // which starts at false, so the Cancel value left by the last handler to write it
            // decides. With no handlers the result is true.
            if(closing != null)
            {
                CancelEventArgs e = new CancelEventArgs(false);
                closing(this, e);
                return !e.Cancel;
            }
            return true;
        }

        /// <summary>
        /// Online State Adaptor
        /// </summary>
        public IOnlineStateAdaptor OnlinState
        {
            get
            {
                return onlineState;
            }
            set
            {
                onlineState = value;
            }
        }
    }
}
