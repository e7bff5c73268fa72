using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.BL
{
    using CondensedStatus = Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus;

    /// <summary>
    /// This class manages the data and calls low layer when receiving request from outside.
    /// It has implementation of operation as an application.
    /// </summary>
    public class CondensedStatusModel : INotifyPropertyChanged
    {
        #region Protected Method

        /// <summary>
        /// Called when property is changed.
        /// </summary>
        /// <param name="propertyName">Property name which is changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is checked before invoking, so raising a change with no subscribers does
            // nothing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Public Attribute

        /// <summary>
        /// In this model osbervable collection has one condensed status bit.
        /// </summary>
        ObservableCollection<CondensedStatus> condensedStatusList = new ObservableCollection<CondensedStatus>();
        public ObservableCollection<CondensedStatus> CondensedStatusList
        {
            get { return this.condensedStatusList; }
        }
        byte[] statusMapArray;
        public byte[] StatusMapArray
        {
            get { return this.statusMapArray; }
            set { this.statusMapArray = value; }
        }
        public global::CondensedStatus.Infrastructure.ICondensedStatusFunction CondensedStatusFunction
        { get; set; }
        CondensedStatusCommunicationSetting communicationSetting;
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get { return this.communicationSetting; }
            set { this.communicationSetting = value; }
        }
        bool isUserRequestOperating;
        public bool IsUserRequestOperating
        {
            get { return this.isUserRequestOperating; }
            set { this.isUserRequestOperating = value; }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Method

        /// <summary>
        /// This method reads the Map of each Conditional Status Bit from HART device 
        /// by using HART communication with HART command.
        /// </summary>
        public bool ReadCondensedStatusMappingArray(CondensedStatusMapTriggerType trigger)
        {
            if (this.CondensedStatusFunction == null)
            {
                return false;
            }
            List<byte> readResultList = new List<byte>();
            this.CondensedStatusFunction.ReadMapping(ref readResultList);
            ObservableCollection<CondensedStatus> condensedStatusList = this.CondensedStatusList;

            // ApplyValue returns true in all cases, so this branch never returns false. Mapping
            // errors are only swallowed inside ApplyValue.
            if (!this.ApplyValue(readResultList, ref condensedStatusList, trigger))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method writes the Map of each Conditional Status Bit to HART device
        /// by using HART communication with HART command.
        /// </summary>
        /// <returns>If writing map is completed, this method returns True, otherwise returns False.</returns>
        public bool WriteCondensedStatusMapping()
        {
            if (this.CondensedStatusFunction == null)
            {
                return false;
            }
            List<byte> requestData;
            ObservableCollection<CondensedStatus> condensedStatusList = this.CondensedStatusList;

            this.ApplyCommand(out requestData, ref condensedStatusList);

            // True is returned without any result from ApplyConfig, so the return value only
            // reflects whether a CondensedStatusFunction is set.
            this.CondensedStatusFunction.ApplyConfig(ref requestData);
            return true;
        }

        /// <summary>
        /// This method writes the Map as Default of each Conditional Status Bit on GUI.
        /// </summary>
        /// <returns>If writing map is completed, this method returns True, otherwise returns False.</returns>
        public bool ResetCondensedMap()
        {
            if (this.CondensedStatusFunction == null)
            {
                return false;
            }
            List<byte> readResultList = new List<byte>();
            this.CondensedStatusFunction.SetDefaultSetting(ref readResultList);
            ObservableCollection<CondensedStatus> condensedStatusList = this.CondensedStatusList;

            if (!this.ApplyValue(readResultList, ref condensedStatusList, CondensedStatusMapTriggerType.Reset))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method enables Simlation status bit.
        /// </summary>
        public bool WriteStatusSimulationBit(SimulationStatusEnum simulationMode)
        {
            if (this.CondensedStatusFunction == null)
            {
                return false;
            }
            Byte[] statusSimulation = new byte[1];
            // The statusSimulation buffer is passed in, but its contents are not read back. The
            // StatusSimulationBitChanged handlers are raised whatever the device call does.
            this.CondensedStatusFunction.ChangeSimulationBit((int)simulationMode, ref statusSimulation);

            if (StatusSimulationBitChanged != null)
            {
                StatusSimulationBitChanged(simulationMode);
            }
            return true;
        }

        /// <summary>
        /// This method simulates Satus bit.
        /// </summary>
        /// <returns>Return the flag of successful execution.</returns>
        public bool SimulateStatusBit()
        {
            if (this.CondensedStatusFunction == null)
            {
                return false;
            }

            Dictionary<uint, byte[]> requestData;
            ObservableCollection<CondensedStatus> condensedStatusList = this.CondensedStatusList;

            this.ApplySimulationCommand(out requestData, ref condensedStatusList);

            this.CondensedStatusFunction.ApplySimulation(ref requestData);
            return true;
        }

        /// <summary>
        /// This method simulates the Status bit(only one bit).
        /// </summary>
        /// <param name="component">The component of the Status bit which is simulated.</param>
        public void SimulateStatusBit(CondensedStatusComponent component)
        {
            Dictionary<uint, byte[]> requestData;

            // Unlike the other operations, this one does not check for a null
            // CondensedStatusFunction, so it throws when no function is set.
            ApplyOneSimulationCommand(out requestData, component.StatusByte, component.StatusBit, component.SimulationBit);
            this.CondensedStatusFunction.ApplySimulation(ref requestData);
        }

        public bool ReadAdditionalDeviceStatus()
        {
            if (this.CondensedStatusFunction == null)
            {
                return false;
            }

            // This must match the 26 status bytes that ApplyCommand and ApplySimulationCommand
            // iterate over, because GetStatusSimulationActive indexes this array by status byte.
            uint byteCount = 26;

            // A fresh array is allocated on every read, so any reference held to the old
            // StatusMapArray keeps the stale data.
            this.statusMapArray = null;
            this.statusMapArray = new byte[byteCount];
            return this.CondensedStatusFunction.ReadStatus(ref this.statusMapArray);
        }

        /// <summary>
        /// Check if LEVEL_2 is 1
        /// </summary>
        /// <returns>Return Disable, if LEVEL_2 is 0</returns>
        public SimulationStatusEnum GetStatusSimulationActive()
        {
            // Only the entry at status byte 10 with bit mask 0x01 is checked; if the list has no
            // such entry, FirstOrDefault yields false and Disable is returned.
            var bitCollectionToCheck = (from condensedStatus in this.CondensedStatusList
                                        where condensedStatus.StatusByte == 10 && condensedStatus.StatusBit == 0x01
                                        select new { condensedStatus = condensedStatus, index = condensedStatus.StatusByte }).Select(i => new { i, byteData = this.StatusMapArray[i.index] })
                                        .Select(i => ((i.byteData & i.i.condensedStatus.StatusBit) != 0));
            if (!bitCollectionToCheck.FirstOrDefault())
            {
                return SimulationStatusEnum.OFF;
            }
            return SimulationStatusEnum.ON;
        }

        #endregion

        #region Private Method

        bool ApplyValue(List<byte> resultData, ref ObservableCollection<CondensedStatus> condensedStatusList, CondensedStatusMapTriggerType trigger)
        {
            try
            {
                int i = 0;
                foreach (byte dataVal in resultData)
                {
                    //上位4Bit
                    condensedStatusList[i + 1].ChangeStatusMap((StatusMap)(dataVal >> 4), trigger); //Byte Nth
                    //下位4Bit
                    condensedStatusList[i].ChangeStatusMap((StatusMap)(dataVal & 0xF), trigger); //Byte Nth + 1
                    // Index advances by two per byte, so N bytes of result consume 2N list
                    // entries. Any surplus byte throws and is swallowed by the catch below,
                    // leaving the earlier entries already changed.
                    i += 2;
                }
            }
            catch (Exception)
            {
                // Error occurs even if only one Status Map returns wrong value.
            }
            // The method always reports success, even when an exception stopped the mapping part
            // way through.
            return true;
        }
        void ApplyCommand(out List<byte> requestData, ref ObservableCollection<CondensedStatus> condensedStatusList)
        {
            requestData = new List<byte>();
            // Twenty-six status bytes are encoded, four bytes each, so requestData always ends up
            // 104 bytes long in byte order.
            for (int i = 0; i < 26; i++)
            {
                var collection = condensedStatusList.Where((item) => item.StatusByte == i);
                byte[] innerData = new byte[4];
                foreach (var stBit in collection)
                {
                    //LowerのBitのLogから偶数奇数 == StatusMap下位上位4Bit
                    int index = (int)(Math.Log(stBit.StatusBit, 2) / 2);
                    // An even bit position fills the lower nibble and an odd one the upper nibble,
                    // which mirrors the read order in ApplyValue.
                    if (Math.Log(stBit.StatusBit, 2) % 2 == 0)
                    {
                        // The value is added rather than OR-ed, so a duplicate entry for the same
                        // bit, or a map value above 0x0F, corrupts the neighbouring nibble.
                        innerData[index] += (byte)stBit.Map;
                    }
                    else
                    {
                        innerData[index] += (byte)((int)stBit.Map << 4);
                    }
                }
                requestData = requestData.Concat(innerData).ToList();
            }
        }
        void ApplySimulationCommand(out Dictionary<uint, byte[]> requestData, ref ObservableCollection<CondensedStatus> condensedStatusList)
        {
            requestData = new Dictionary<uint, byte[]>();
            for (uint i = 0; i < 26; i++)
            {
                var collection = condensedStatusList.Where((item) => item.StatusByte == i);
                foreach (var stBit in collection)
                {
                    // The key is the absolute bit number across all status bytes. For example byte
                    // 3 with mask 0x04 gives 3*8+2 = 26. Two entries with the same byte and mask
                    // would make Add throw.
                    uint key = (i * 8) + (uint)(Math.Log(stBit.StatusBit, 2));
                    // Only bits flagged for writing are sent. The flag is cleared here as the
                    // request is built, before ApplySimulation is called, so a failed apply does
                    // not restore it.
                    if (stBit.IsWriteSimulationBit)
                    {
                        byte[] innerData = new byte[1];
                        innerData[0] = stBit.SimulationBit == true ? (byte)1 : (byte)0;
                        requestData.Add(key, innerData);
                        stBit.IsWriteSimulationBit = false;
                    }
                }
            }
        }
        void ApplyOneSimulationCommand(out Dictionary<uint, byte[]> requestData, uint statusByte, uint statusBit, bool simulationBit)
        {
            requestData = new Dictionary<uint, byte[]>();
            byte[] innerData = new byte[1];

            // The key is built the same way as in ApplySimulationCommand, so a single bit and a
            // batch address the same simulation slot.
            uint key = (statusByte * 8) + (uint)(Math.Log(statusBit, 2));
            innerData[0] = simulationBit == true ? (byte)1 : (byte)0;

            requestData.Add(key, innerData);            
        }

        /// <summary>
        /// Get device information from HART device
        /// </summary>
        /// <param name="deviceInformation">Device Information list</param>
        public void GetDeviceInformation(ref Dictionary<string, string> deviceInformation)
        {
            string manufacturerId = "";
            string deviceType = "";
            string deviceRevision = "";
            string deviceId = "";
            string tag = "";
            string descriptor = "";
            string message = "";
            string longTag = "";

            // The argument order here differs from the dictionary order, with deviceId passed
            // after message. It must follow the interface's parameter order, not the order of the
            // keys.
            this.CondensedStatusFunction.GetDeviceInformation(out manufacturerId, out deviceType, out deviceRevision, out tag, out descriptor, out message, out deviceId, out longTag);

            // Assigning through the indexer overwrites existing keys instead of throwing, so the
            // same dictionary can be refilled on every call.
            deviceInformation["Manufacturer ID"] = manufacturerId;
            deviceInformation["Device Type"] = deviceType;
            deviceInformation["Device Revision"] = deviceRevision;
            deviceInformation["Device ID"] = deviceId;
            deviceInformation["Tag"] = tag;
            deviceInformation["Descriptor"] = descriptor;
            deviceInformation["Message"] = message;
            deviceInformation["Long Tag"] = longTag;
        }

        /// <summary>
        /// Show a message box
        /// </summary>
        /// <param name="message">Message</param>
        public void ShowMessage(string message)
        {
            this.CondensedStatusFunction.ShowMessage(message);
        }
        /// <summary>
        /// Show a OK/Cancel message box
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption of message box</param>
        /// <returns>True if OK</returns>
        public bool ShowMessageOKCancel(string message, string caption)
        {
            return this.CondensedStatusFunction.ShowMessageOKCancel(message, caption);
        }

        /// <summary>
        /// Read process variables from HART device
        /// </summary>
        /// <param name="processVariables">Process Variables</param>
        public void ReadProcessVariables(ref ObservableCollection<CondensedStatusProcessVariables> processVariables)
        {
            this.CondensedStatusFunction.ReadProcessVariables(ref processVariables);
        }

        /// <summary>
        /// Set the label color in list according to whether the value is applied
        /// successfully or not
        /// </summary>
        /// <param name="startIdx">Start index of the attribute list to change label color</param>
        /// <param name="count">Number of the value to change</param>
        /// <param name="isSuccess">True if apply values successfully</param>
        public void SetApplyState(int startIdx, int count, bool isSuccess)
        {
            // Entries are updated in pairs, matching the two nibbles per byte. An odd count or
            // start index touches one entry past the requested range, and the last pair must exist
            // in the list.
            for (int idx = startIdx; idx < startIdx + count; )
            {
                this.CondensedStatusList[idx+1].SetApplyState(isSuccess);
                this.CondensedStatusList[idx].SetApplyState(isSuccess);
                idx+=2;
            }
        }
        #endregion

        public Action<SimulationStatusEnum> StatusSimulationBitChanged;
    }
}
