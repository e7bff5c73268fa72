namespace Welbetor.IA.Dtm.FlowNavigator.FF.Functions
{
    using Welbetor.IA.FlowNavigator.FF.Datatypes;
    using Welbetor.IA.FlowNavigator.FF.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides actual implementation of Advanced features (The Parameter tuning and Parameter adjust) for DTM.
    /// The implementation simply calls YUCommInterface.
    /// </summary>
    public class AdvanceFunctionAdaptor : IAdvanceFunctionAdaptor
    {
        /// <summary>
        /// To hold current transaction's UserInfo.
        /// </summary>
        private UserInfo userInfo = null; // Lazy

        /// <summary>
        /// Cached after the first non-empty read; while it stays null or empty, every DeviceTag get
        /// asks CommInterface again.
        /// </summary>
        private string deviceTag = null; // Lazy

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceFunctionAdaptor"/> class.
        /// </summary>
        public AdvanceFunctionAdaptor()
            : base()
        {
        }

        #region IAdvanceFunctionAdaptor Members

        /// <summary>
        /// Gets the device tag.
        /// </summary>
        public string DeviceTag
        {
            get
            {
                // Null and empty are both treated as "not yet read", so an empty tag from the
                // device is requested again on each access.
                if (string.IsNullOrEmpty(this.deviceTag))
                {
                    // The result is whatever CommInterface leaves in the field, which may still be
                    // null or empty.
                    CommInterface.GetTagName(ref this.deviceTag);
                    return this.deviceTag;
                }

                return this.deviceTag;
            }
        }

        /// <summary>
        /// Gets currently logged in user info.
        /// </summary>
        public UserInfo UserInfo
        {
            get
            {
                // Only a successful read (return 0) is cached. After a failure this returns null
                // and the next get tries again.
                if (this.userInfo == null)
                {
                    ManagedUserInfo userInfo = new ManagedUserInfo();

                    int ret = CommInterface.GetUserInfo(ref userInfo);
                    // A nonzero return means failure; the out object can also be replaced with
                    // null, so both are checked before copying.
                    if (ret == 0 && userInfo != null)
                    {
                        this.userInfo = new UserInfo()
                        {
                            Project = userInfo.ProjectName,
                            Name = userInfo.Name,
                            Level = userInfo.Level,
                        };
                    }
                }

                return this.userInfo;
            }
        }

        /// <summary>
        /// Restore Dataset from the database.
        /// </summary>
        /// <returns>
        /// Returns a collection of InputParameter instances.
        /// </returns>
        public IEnumerable<ParameterInfo> RestorDataSet()
        {
            // A one-element array is passed by ref, so CommInterface may replace it with an array
            // of any length or with null.
            ManagedDataSet[] datasetArray = new ManagedDataSet[1];
            List<ParameterInfo> dataset = new List<ParameterInfo>();

            // Any exception from the restore is swallowed, and whatever array is left is still
            // read. On failure the list comes back empty, never null.
            try
            {
                // call actual YUCommInterface function
                CommInterface.RestoreDataSet(ref datasetArray);
            }
            catch (Exception)
            {
            }

            if (datasetArray != null)
            {
                foreach (ManagedDataSet item in datasetArray)
                {
                    // Null entries are skipped, so the returned count can be lower than the array
                    // length.
                    if (item != null)
                    {
                        dataset.Add(new ParameterInfo()
                        {
                            BlockTag = item.BlockTag,
                            ElementName = item.ElemName,
                            Label = item.Label,
                            ParameterName = item.ParaName,
                            SymbolName = item.SymbolName,
                            Unit = item.Unit,
                            Value = item.UserInputParam
                        });
                    }
                }
            }

            return dataset;
        }

        /// <summary>
        /// Store DataSet to the database.
        /// </summary>
        /// <param name="dataSet">DateSet to write</param>
        /// <returns>Returns true if succeed otherwise False.</returns>
        public bool StoreDataSet(IEnumerable<ParameterInfo> dataSet)
        {
            bool ret = false;
            // Count() enumerates the sequence once here, and ConvertToManagedDataSet enumerates it
            // again, so a lazy sequence runs twice.
            int dataSetCount = dataSet == null ? 0 : dataSet.Count();
            // A null or empty set makes no call to CommInterface.
            if (dataSetCount > 0)
            {
                IEnumerable<ManagedDataSet> managedDataSet = this.ConvertToManagedDataSet(dataSet);

                try
                {
                    // call actual YUCommInterface function
                    CommInterface.StoreDataSet(managedDataSet.ToArray());
                    ret = true;
                }
                catch (Exception)
                {
                }
            }

            // ret becomes true only when the store call completes without throwing.
            return ret;
        }

        /// <summary>
        /// Send Read request to Device.
        /// </summary>
        /// <param name="data">Specifies Read Data values.</param>
        /// <returns>Returns Response Information.</returns>
        public ReadResponse ReadDeviceData(ParameterInfo data)
        {
            ReadResponse response = null;

            if (data != null)
            {
                int ret = -1;
                // The read buffer starts at 100 bytes, and outValue[0] starts at the same 100,
                // passed as the capacity.
                byte[] allData = new byte[100];
                short[] outValue = { 100 };
                try
                {
                    // call actual YUCommInterface function
                    ret = CommInterface.CommExReadFF(data.BlockTag, data.ParameterName, data.ElementName, ref allData, ref outValue);
                }
                catch (Exception)
                {
                }

                // Built even when the call threw: then the code is -1, the buffer is as last left
                // and the length is as last set. Null comes back only for null data.
                response = new ReadResponse(allData, outValue[0], ret);
            }

            return response;
        }

        /// <summary>
        /// Send Write request to Device.
        /// </summary>
        /// <param name="dataItem">Specifies block, parm, elem name.</param>
        /// <param name="data">Specifies Write Data values.</param>
        /// <param name="dataLength">Specifies Write Data length.</param>
        /// <returns>Returns Response Information.</returns>
        public WriteResponse WriteDeviceData(ParameterInfo dataItem, byte[] data, short dataLength)
        {
            WriteResponse response = null;

            // -1 is the result reported when the write call throws.
            int ret = -1;
            // No null check on data; data and dataLength go to CommInterface unchanged. A null
            // dataItem gives a null response rather than a failure code.
            if (dataItem != null)
            {
                try
                {
                    // call actual YUCommInterface function
                    ret = CommInterface.CommExWriteFF(dataItem.BlockTag, dataItem.ParameterName, dataItem.ElementName, data, dataLength);
                }
                catch (Exception)
                {
                }

                response = new WriteResponse(ret);
            }

            return response;
        }

        /// <summary>
        /// close the interface after parameter tuning and parameter adjust are completed
        /// </summary>
        public void Close()
        {
            try
            {
                // Exceptions are swallowed so that closing never throws to the caller.
                CommInterface.CloseActiveXControlRequest();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// This helper method translates external datatypes FlowNavigator.FF.Interfaces.ParameterInfo
        /// to ManagedDataSet which is a type in DLL.
        /// </summary>
        /// <param name="dataSet">DataSet to be converted.</param>
        /// <returns>Get converted DataSet.</returns>
        private IEnumerable<ManagedDataSet> ConvertToManagedDataSet(IEnumerable<ParameterInfo> dataSet)
        {
            if (dataSet == null)
            {
                return null;
            }

            List<ManagedDataSet> result = new List<ManagedDataSet>();
            foreach (var p in dataSet)
            {
                // Null entries are dropped, so the stored array can be shorter than the input.
                if (p != null)
                {
                    result.Add(new ManagedDataSet()
                    {
                        BlockTag = p.BlockTag,
                        ElemName = p.ElementName,
                        Label = p.Label,
                        ParaName = p.ParameterName,
                        SymbolName = p.SymbolName,
                        UserInputParam = p.Value,
                        Unit = p.Unit,
                    });
                }
            }

            return result;
        }
        #endregion
    }
}
