namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
    using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
    using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

    /// <summary>
    /// Read Sub Band Condition message handle
    /// </summary>
    public class HartReadSubBandConditionInfoRequestHandler : ReadSubBandConditionInfoRequestHandler
    {
        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="componentAdaptor">Adaptor of the function component</param>
        public HartReadSubBandConditionInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Read process
        /// </summary>
        /// <param name="fluidType">Fluid type</param>
        /// <param name="nominalSizeValue">Nominal size</param>
        /// <param name="error">Error info</param>
        /// <returns>If use protocol specific parameter</returns>
        protected override bool ReadSubBandConditionInfo(out uint fluidType, out uint nominalSizeValue, out ParameterAccessError error)
        {
            error = null;
            List<string> rspParamList = new List<string>() { "Fluid type", "Nominal size" };
            List<ReadParameterResponseInfo> resps = null;
            bool result = ComponentAdaptor.ReadParameter(rspParamList, out resps);
            if (result)
            {
                // The return value of the parse is ignored; success is decided only by the read
                // result.
                ParseSubBandConditionInfoParamters(resps, out fluidType, out nominalSizeValue);
            }
            else
            {
                // On a failed read the out values are forced to zero, so callers must check the
                // return value before trusting a zero fluid type or size.
                fluidType = 0;
                nominalSizeValue = 0;
                // The first response carrying a real error wins; later errors are dropped. If
                // every response reports no error, error stays null even though the method returns
                // false.
                foreach (ReadParameterResponseInfo response in resps)
                {
                    if (response != null && response.ErrorInfo != null && response.ErrorInfo.Error != DataAccessError.None)
                    {
                        error = response.ErrorInfo;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Parse the Sub Band Condition' information from response data
        /// </summary>
        /// <param name="resps">The response list</param>
        /// <param name="fluidType">Fluid type</param>
        /// <param name="nominalSizeValue">Nominal size</param>
        /// <returns>If use protocol specific parameter</returns>
        private bool ParseSubBandConditionInfoParamters(List<ReadParameterResponseInfo> resps, out uint fluidType, out uint nominalSizeValue)
        {
            bool result = true;
            var values = new Dictionary<string, DataValue>();
            // Duplicate response ids keep the first value seen; later duplicates are ignored
            // rather than overwriting it.
            resps.ForEach(r =>
            {
                if (!values.ContainsKey(r.Id))
                {
                    values.Add(r.Id, r.Value);
                }
            });

            // Only the first byte of the converted value is used, so a fluid type above 255 cannot
            // be represented even though the out parameter is a uint. A missing "Fluid type" entry
            // throws KeyNotFoundException rather than returning false.
            fluidType = ((Convert.ToByte((DataValueConverter.ConvertToDataValue(values["Fluid type"], Datatype.BinaryByteArray, 1) as BinaryByteArrayValue).Value[0])));
            nominalSizeValue = ((Convert.ToByte((DataValueConverter.ConvertToDataValue(values["Nominal size"], Datatype.BinaryByteArray, 1) as BinaryByteArrayValue).Value[0])));

            return result;
        }
    }

    /// <summary>
    /// Read Tuning At Zero Status MessageHandler definition
    /// </summary>
    public class HartReadTuningAtZeroStatusRequestHandler : ReadTuningAtZeroStatusRequestHandler
    {
        /// <summary>
        /// initial HartReadTuningAtZeroStatusRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">The adaptor for function component</param>
        public HartReadTuningAtZeroStatusRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Override method of ReadTuningAtZeroStatus()
        /// </summary>
        /// <param name="tuningAtZeroStatus">The tuning at zero status</param>
        /// <param name="error">access error Info(Out)</param>
        /// <returns>Get result</returns>
        protected override bool ReadTuningAtZeroStatus(out TuningAtZeroStatusType tuningAtZeroStatus, out ParameterAccessError error)
        {
            error = null;
            var rspParamList = new List<string>() { "Tuning at zero status" };

            List<ReadParameterResponseInfo> resps = null;
            if (ComponentAdaptor.ReadParameter(rspParamList, out resps))
            {
                error = null;
                if (!ParseTuningAtZeroStatus(resps, out tuningAtZeroStatus))
                {
                    // A parse failure is reported as a display-data error with an empty code,
                    // separate from the device access errors collected below.
                    error = new ParameterAccessError() { Error = DataAccessError.DisplayData, ErrorCode = string.Empty };
                    return false;
                }

                return true;
            }

            // The status is set to Unknown before the error scan so the out parameter is assigned
            // on every failing path.
            tuningAtZeroStatus = TuningAtZeroStatusType.Unknown;
            foreach (ReadParameterResponseInfo response in resps)
            {
                if (response != null && response.ErrorInfo != null && response.ErrorInfo.Error != DataAccessError.None)
                {
                    error = response.ErrorInfo;
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Paser response information for tuning at zero status.
        /// </summary>
        /// <param name="resps">The response list.</param>
        /// <param name="tuningAtZeroStatusType">The tuning at zero status.</param>
        /// <returns>Get result</returns>
        private bool ParseTuningAtZeroStatus(List<ReadParameterResponseInfo> resps, out TuningAtZeroStatusType tuningAtZeroStatusType)
        {
            bool result = true;
            Dictionary<string, DataValue> values = new Dictionary<string, DataValue>();
            resps.ForEach(r =>
                {
                    if (!values.ContainsKey(r.Id))
                    {
                        values.Add(r.Id, r.Value);
                    }
                });

            // The status is taken from the first byte only: 1 is not executed, 2 completed, 3
            // failed, and every other byte, including 0, maps to Unknown. ParseTuningAtZeroStatus
            // therefore always returns true, and the DisplayData error branch above is only
            // reached if that changes.
            var statusValue = Convert.ToByte((DataValueConverter.ConvertToDataValue(values["Tuning at zero status"], Datatype.BinaryByteArray, 1) as BinaryByteArrayValue).Value[0]);
            if (statusValue == 0x01)
            {
                tuningAtZeroStatusType = TuningAtZeroStatusType.NotExecuted;
                return result;
            }

            if (statusValue == 0x02)
            {
                tuningAtZeroStatusType = TuningAtZeroStatusType.Successed;
                return result;
            }

            if (statusValue == 0x03)
            {
                tuningAtZeroStatusType = TuningAtZeroStatusType.Falied;
                return result;
            }
            else
            {
                tuningAtZeroStatusType = TuningAtZeroStatusType.Unknown;
                return result;
            }
        }
    }

    /// <summary>
    /// Define Latch Request message DataBlockHandler
    /// </summary>
    public class HartWriteLatchExecuteRequestHandler : WriteLatchExecuteRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartWriteLatchExecuteRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component adaptor.
        /// </param>
        public HartWriteLatchExecuteRequestHandler(IFunctionComponentAdaptor componentAdaptor) :
            base(componentAdaptor)
        {
        }

        /// <summary>
        /// Set latch execute parameter
        /// </summary>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <returns>
        /// The boolean
        /// </returns>
        protected override bool SetLatchExecute(out ParameterAccessError error)
        {
            WriteParameterResponseInfo response = null;

            // The latch is triggered by writing a single byte of 1; the method always writes this
            // fixed value.
            var setResult = this.ComponentAdaptor.WriteParameter("Latch exe", new BinaryByteArrayValue(new byte[1] { 1 }), out response);
            if (setResult)
            {
                error = null;
            }
            else
            {
                // On failure the adaptor is expected to have filled response; if it left it null,
                // this line throws.
                error = response.ErrorInfo;
            }

            return setResult;
        }
    }

    /// <summary>
    /// HartWriteMaintenancePINRequestHandler definition
    /// </summary>
    public class HartWriteMaintenancePINRequestHandler : WriteMaintenancePINRequestHandler
    {
        /// <summary>
        /// initial HartWriteMaintenancePINRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor</param>
        public HartWriteMaintenancePINRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Write Maintenance PIN Request process
        /// </summary>
        /// <param name="pinCode">The pin code value.</param>
        /// <param name="error">The com error</param>
        /// <returns>Response type</returns>
        protected override bool WriteMaintenancePIN(string pinCode, out ParameterAccessError error)
        {
            WriteParameterResponseInfo response = null;
            try
            {
                // The PIN must parse as a ushort (0 to 65535). Null, non-numeric or out-of-range
                // text throws and is turned into a Value error by the catch below.
                var pinValue = ushort.Parse(pinCode);
                // BitConverter emits the host byte order, which is little-endian on the usual .NET
                // Framework platforms. For example, PIN 1234 (0x04D2) is written as bytes D2 04.
                var setResult = this.ComponentAdaptor.WriteParameter("Enter_PIN", new BinaryByteArrayValue(System.BitConverter.GetBytes(pinValue)), out response);
                if (setResult)
                {
                    error = null;
                }
                else
                {
                    error = response.ErrorInfo;
                }

                return setResult;
            }
            catch
            {
                // Param is null or invalid
                response = new WriteParameterResponseInfo();
                response.ErrorInfo = new ParameterAccessError() { Error = DataAccessError.Value };
                error = response.ErrorInfo;
                return false;
            }
        }
    }

    /// <summary>
    /// WriteNoiseRatioInfoRequestHandler definition
    /// </summary>
    public class HartWriteNoiseRatioInfoRequestHandler : WriteNoiseRatioInfoRequestHandler
    {
        /// <summary>
        /// initial
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor</param>
        public HartWriteNoiseRatioInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Write Noise Ratio Info process
        /// </summary>
        /// <param name="noiseBalanceMode">The noise Balance mode</param>
        /// <param name="noiseRatioValue">The noise Ratio Value</param>
        /// <param name="error">The com error</param>
        /// <returns>Response type</returns>
        protected override bool WriteNoiseRatioInfo(NoiseBalanceModes noiseBalanceMode, float noiseRatioValue, out ParameterAccessError error)
        {
            // Unknown is rejected before any device write, so nothing is changed on the device for
            // this mode.
            if (noiseBalanceMode == NoiseBalanceModes.Unknown)
            {
                error = new ParameterAccessError() { Error = DataAccessError.Value, ErrorCode = string.Empty };
                return false;
            }

            var noiseResp = string.Empty;
            // The float is sent as its 4 raw IEEE 754 bytes in host byte order; for example, 1.0f
            // becomes 00 00 80 3F on little-endian hosts.
            var noiseValue = new BinaryByteArrayValue(BitConverter.GetBytes(noiseRatioValue));
            BinaryByteArrayValue modeValue = null;
            // Manual writes mode byte 1 and is paired with the manual noise ratio parameter. Every
            // other mode writes mode byte 0 and names the auto parameter.
            if (noiseBalanceMode == NoiseBalanceModes.Manual)
            {
                modeValue = new BinaryByteArrayValue(new byte[] { 0x01 });
                noiseResp = "Noise ratio (manual)";
            }
            else
            {
                // new byte[1] is a single zero byte.
                modeValue = new BinaryByteArrayValue(new byte[1]);
                noiseResp = "Noise ratio (auto)";
            }

            WriteParameterResponseInfo response = null;

            bool setResult = false;
            // The mode is written first. If it fails, no ratio is written, so the device is never
            // left with a new ratio under the old mode.
            setResult = this.ComponentAdaptor.WriteParameter("Noise balance mode", modeValue, out response);
            if (!setResult)
            {
                error = response.ErrorInfo;
                return false;
            }

            // The ratio is sent only in Manual mode; in auto mode noiseRatioValue is ignored. If
            // the mode write succeeds but this write fails, the new mode stays on the device.
            if (noiseBalanceMode == NoiseBalanceModes.Manual)
            {
                response = null;
                setResult = this.ComponentAdaptor.WriteParameter(noiseResp, noiseValue, out response);
                if (!setResult)
                {
                    error = response.ErrorInfo;
                    return false;
                }
            }

            error = null;
            return true;
        }
    }

    /// <summary>
    /// Define a message handle to response prognosis execution request
    /// </summary>
    public class HartWritePrognosisExecutionRequestHandler : WritePrognosisExecutionRequestHandler
    {
        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="componentAdaptor">Adaptor of the function component</param>
        public HartWritePrognosisExecutionRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Write Prognosis Execution through the protocol specific parameter
        /// </summary>
        /// <param name="prognosisExeValue">Prognosis Execution value</param>
        /// <param name="error">Device access error</param>
        /// <returns>Write result</returns>
        protected override bool WritePrognosisExe(uint prognosisExeValue, out ParameterAccessError error)
        {
            byte writeValue = 0x00;
            // Only the value 1 starts execution; any other input, including values above 1, is
            // written as 0.
            if (prognosisExeValue == 0x01)
            {
                writeValue = 0x01;
            }

            WriteParameterResponseInfo response = null;
            
            var setResult = this.ComponentAdaptor.WriteParameter("Prognosis execution", new BinaryByteArrayValue(new byte[1] { writeValue }), out response);
            if (setResult)
            {
                error = null;
            }
            else
            {
                error = response.ErrorInfo;
            }

            return setResult;
        }
    }

    /// <summary>
    /// Define a message handle to response Prognosis Select request
    /// </summary>
    public class HartWritePrognosisSelectRequestHandler : WritePrognosisSelectRequestHandler
    {
        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="componentAdaptor">Adaptor of the function component</param>
        public HartWritePrognosisSelectRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Set Prognosis Select through the protocol specific parameter
        /// </summary>
        /// <param name="prognosisSelectType">Prognosis Select value</param>
        /// <param name="error">Device access error</param>
        /// <returns>Write result</returns>
        protected override bool SetPrognosisSelect(PrognosisSelectTypes prognosisSelectType, out ParameterAccessError error)
        {
            // NOT_Selected is rejected here, so the NOT_Selected case in the switch below is never reached.
            if (prognosisSelectType == PrognosisSelectTypes.NOT_Selected)
            {
                error = new ParameterAccessError() { Error = DataAccessError.Value, ErrorCode = string.Empty };
                return false;
            }

            byte writeValue = 0x00;
            // The selection is mapped to the device byte: X1 0, X2 1,
            // SIGNAL_A 2, SIGNAL_B 3, SIGNAL_C 4. Any enum value not listed
            // keeps the default of 0, the same byte as X1.
            switch (prognosisSelectType)
            {
                case PrognosisSelectTypes.X1:
                    writeValue = 0x00;
                    break;
                case PrognosisSelectTypes.X2:
                    writeValue = 0x01;
                    break;
                case PrognosisSelectTypes.SIGNAL_A:
                    writeValue = 0x02;
                    break;
                case PrognosisSelectTypes.SIGNAL_B:
                    writeValue = 0x03;
                    break;
                case PrognosisSelectTypes.SIGNAL_C:
                    writeValue = 0x04;
                    break;
                case PrognosisSelectTypes.NOT_Selected:
                    writeValue = 0x05;
                    break;

            }

            WriteParameterResponseInfo response = null;

            var setResult = this.ComponentAdaptor.WriteParameter("Prognosis select", new BinaryByteArrayValue(new byte[] { writeValue }), out response);
            if (setResult)
            {
                error = null;
            }
            else
            {
                error = response.ErrorInfo;
            }

            return setResult;
        }
    }

    /// <summary>
    /// Define a message handle to response Prognosis Type request
    /// </summary>
    public class HartWritePrognosisTypeRequestHandler : WritePrognosisTypeRequestHandler
    {
        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="componentAdaptor">Adaptor of the function component</param>
        public HartWritePrognosisTypeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Set Prognosis Type through the protocol specific parameter
        /// </summary>
        /// <param name="prognosisTypeType">Prognosis Type value</param>
        /// <param name="error">Device access error</param>
        /// <returns>Write result</returns>
        protected override bool SetPrognosisType(PrognosisTypeTypes prognosisTypeType, out ParameterAccessError error)
        {
            // NOT_Selected is rejected here, so its case in the switch below is never reached.
            if (prognosisTypeType == PrognosisTypeTypes.NOT_Selected)
            {
                error = new ParameterAccessError() { Error = DataAccessError.Value, ErrorCode = string.Empty };
                return false;
            }

            byte writeValue = 0x00;
            // Type_1 maps to 0, Type_2 to 1 and Type_3 to 2. Any other enum value falls
            // through with the default of 0, the same byte as Type_1.
            switch (prognosisTypeType)
            {
                case PrognosisTypeTypes.Type_1:
                    writeValue = 0x00;
                    break;
                case PrognosisTypeTypes.Type_2:
                    writeValue = 0x01;
                    break;
                case PrognosisTypeTypes.Type_3:
                    writeValue = 0x02;
                    break;
                case PrognosisTypeTypes.NOT_Selected:
                    writeValue = 0x04;
                    break;

            }

            WriteParameterResponseInfo response = null;
            bool setResult = this.ComponentAdaptor.WriteParameter("Prognosis type", new BinaryByteArrayValue(new byte[] { writeValue }), out response);
            if (setResult)
            {
                error = null;
            }
            else
            {
                error = response.ErrorInfo;
            }

            return setResult;
        }
    }

    /// <summary>
    /// Signal Level MessageHandler definition
    /// </summary>
    public class HartWriteSignalLevelRequestHandler : WriteSignalLevelRequestHandler
    {
        /// <summary>
        /// initial HartWriteSignalLevelRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor</param>
        public HartWriteSignalLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Write Signal Level Request process
        /// </summary>
        /// <param name="signalLevel">The Signal Level for write.</param>
        /// <param name="error">The com error</param>
        /// <returns>Response type</returns>
        protected override bool WriteSignalLevel(float signalLevel, out ParameterAccessError error)
        {
            WriteParameterResponseInfo response = null;
            // Sent as the 4 raw bytes of the float in host byte order, with no range check here.
            var setResult = this.ComponentAdaptor.WriteParameter("Signal level", new BinaryByteArrayValue(BitConverter.GetBytes(signalLevel)), out response);
            if (setResult)
            {
                error = null;
            }
            else
            {
                error = response.ErrorInfo;
            }

            return setResult;
        }
    }

    /// <summary>
    /// TLA MessageHandler definition
    /// </summary>
    public class HartWriteTLARequestMessageHandler : WriteTLARequestMessageHandler
    {
        /// <summary>
        /// initial HartWriteTLARequestMessageHandler
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor</param>
        public HartWriteTLARequestMessageHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Write TLA Request process
        /// </summary>
        /// <param name="tlaValue">TLA for write.</param>
        /// <param name="error">The com error</param>
        /// <returns>Response type</returns>
        protected override bool WriteTLA(float tlaValue, out ParameterAccessError error)
        {
            WriteParameterResponseInfo response = null;
            // The same 4-byte float encoding as the signal level, with no range check here.
            var setResult = this.ComponentAdaptor.WriteParameter("TLA", new BinaryByteArrayValue(BitConverter.GetBytes(tlaValue)), out response);
            if (setResult)
            {
                error = null;
            }
            else
            {
                error = response.ErrorInfo;
            }

            return setResult;
        }
    }

    /// <summary>
    /// DeviceInformationRequestHandler definition
    /// </summary>
    public partial class HartDeviceInformationRequestHandler : DeviceInformationRequestHandler
    {
        /// <summary>
        /// initial HartDeviceInformationRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor</param>
        public HartDeviceInformationRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Read Integral remote  separate types
        /// </summary>
        /// <param name="error">access error Info</param>
        /// <param name="isIntegral">Whether Integral remote type or not</param>
        /// <returns>Get result</returns>
        private bool ReadIntegralRemoteType(out ParameterAccessError error, out bool isIntegral)
        {
            List<ReadParameterResponseInfo> resps = null;
            List<string> rspParamList = new List<string>() { "Model type" };
            isIntegral = false;
            error = null;

            bool result = ComponentAdaptor.ReadParameter(rspParamList, out resps);
            if (result)
            {
                result = ParseIntegralRemoteType(resps, out isIntegral);
            }
            else
            {
                foreach (ReadParameterResponseInfo response in resps)
                {
                    if (response != null && response.ErrorInfo != null && response.ErrorInfo.Error != DataAccessError.None)
                    {
                        error = response.ErrorInfo;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Pares Integral remote separate type
        /// </summary>
        /// <param name="resps">The response list</param>
        /// <param name="isIntegral">Whether Integral remote type or not</param>
        /// <returns>Get result</returns>
        private bool ParseIntegralRemoteType(List<ReadParameterResponseInfo> resps, out bool isIntegral)
        {
            Dictionary<string, DataValue> values = new Dictionary<string, DataValue>();
            resps.ForEach(r =>
            {
                if (!values.ContainsKey(r.Id))
                {
                    values.Add(r.Id, r.Value);
                }
            });

            // The model type is read as an enum and its index is used. Only index 0 counts as
            // integral; any other index is treated as remote (separate) and adds the transmitter
            // items below.
            uint modValue = (Convert.ToUInt32((DataValueConverter.ConvertToDataValue(values["Model type"], Datatype.Enum, 1) as EnumValue).Value.Index));
            this.ParameterValueLog("Model type", modValue.ToString());

            // The branch is equivalent to modValue == 0.
            isIntegral = (modValue == 0) ? true : false;
            return true;
        }

        /// <summary>
        /// Read device info process
        /// </summary>
        /// <param name="infos">Device information</param>
        /// <param name="error">access error Info</param>
        /// <param name="isIntegral">Whether Integral remote type or not</param>
        /// <returns>Read result</returns>
        protected override bool ReadDeviceInformation(out Dictionary<string, Dictionary<string, string>> infos, out ParameterAccessError error, out bool isIntegral)
        {
            bool result = false;
            error = null;
            isIntegral = false;
            infos = null;

            // get device type for judge Integral remote type
            if (ReadIntegralRemoteType(out error, out isIntegral))
            {

                // The keys group the raw parameter names for ParserDeviceInformation. Adding the
                // same key twice throws ArgumentException, so each group key must be unique.
                Dictionary<string, List<string>> reqItemCollection = new Dictionary<string, List<string>>();
                reqItemCollection.Add("Tag",
                    new List<string>() { "Tag", "Long tag" });
                reqItemCollection.Add("MS code",
                    new List<string>() { "Sensor MS code 1", "Sensor MS code 2", "Sensor MS code 3", "Sensor MS code 4", "Sensor MS code 5", "Sensor MS code 6" });
                reqItemCollection.Add("Style code",
                    new List<string>() { "Sensor style code" });

                // Integral units have no separate transmitter, so the transmitter style code, MS
                // codes and serial number are requested only for remote types.
                if (!isIntegral)
                {
                    reqItemCollection.Add("TransmitterStyle code",
                        new List<string>() { "Transmitter style code" });
                }

                if (!isIntegral)
                {
                    reqItemCollection.Add("Transmitter MS code",
                        new List<string>() { "Transmitter MS code 1", "Transmitter MS code 2", "Transmitter MS code 3", "Transmitter MS code 4", "Transmitter MS code 5", "Transmitter MS code 6" });
                }

                reqItemCollection.Add("Serial No.",
                    new List<string>() { "Sensor serial no." });

                if (!isIntegral)
                {
                    reqItemCollection.Add("Transmitter Serial No.",
                        new List<string>() { "Transmitter serial no." });
                }

                // All groups are flattened into one read. The order follows the dictionary
                // enumeration, which matches the insertion order here because nothing is removed.
                List<string> rspParamList = new List<string>();
                foreach (KeyValuePair<string, List<string>> kvp in reqItemCollection)
                {
                    rspParamList.AddRange(kvp.Value);
                }

                List<ReadParameterResponseInfo> resps = null;
                result = ComponentAdaptor.ReadParameter(rspParamList, out resps);
                if (result)
                {
                    infos = this.ParserDeviceInformation(resps, reqItemCollection, isIntegral);
                }
                else
                {
                    infos = null;
                    // isIntegral is reset on failure, so a remote result from the model-type read
                    // is not reported alongside the null infos.
                    isIntegral = false;
                    foreach (ReadParameterResponseInfo response in resps)
                    {
                        if (response != null && response.ErrorInfo != null && response.ErrorInfo.Error != DataAccessError.None)
                        {
                            error = response.ErrorInfo;
                            break;
                        }
                    }
                }
            }

            return result;
        }
    }
}
