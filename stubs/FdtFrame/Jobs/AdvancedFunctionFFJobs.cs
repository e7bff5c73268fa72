// Stand-in for the FDT frame application: the jobs of the FF advanced-function host (parts 165/166). An FF function
// (one of part 225's DtmFunctionAdaptors, created by part 188's FunctionManager) is initialized with the host's
// function adaptor (part 188's FunctionAdaptor over part 189's AdvanceFunctionAdaptor) and wraps it, as
// BaseDtmFunctionAdaptor.Initialize does, in an FFFunctionAdaptor: that creates part 165's DeviceDataAccess and
// InstanceDataAccess over a parameter table of part 190 and an AdvanceFunctionAdaptor of part 189, which reaches the
// device and the frame's database through CommInterface (part 075). The frame connects CommInterface to the device
// stand-in (its FF face: parameters by block tag, parameter and element name), as the FF host does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.AdvFunc.FF.Datatypes;
using Welbetor.IA.AdvFunc.FF.Interfaces;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF;

namespace FdtFrame.Jobs
{
    public static class AdvancedFunctionFFJobs
    {
        /// <summary>
        /// Writes FF parameters of the Rcct4 concentration table (the table of the standard concentration function,
        /// 7000) to the device through the FF device data access and reads them back (DeviceDataParser: float and
        /// integers most significant byte first, a bit string with bit 0 in the most significant bit, a string up to
        /// its first zero byte); an enumeration also gets its label from the table's datatype information.
        /// Input: id=value pairs (float, enumeration index, string, bit string "01001000", hex bytes).
        /// </summary>
        public static string FfDeviceData(Frame frame, string[] input)
        {
            var builder = new StandardConcentrationFFParameterInfoBuilder(false);
            var parameters = builder.GetParameterInfo();
            foreach (var id in input.Select(Id))
            {
                var p = parameters[id];
                frame.Device.Define(p.Block.Name, p.ParameterName, p.ParameterElementName ?? "", new byte[p.DataLength]);
            }
            CommInterface.SetDevice(frame.Device);
            var access = Adaptor(builder).DeviceDataAccess;
            var text = "";
            foreach (var pair in input)
            {
                var p = parameters[Id(pair)];
                var write = (TransactionResponseInfo)access.EndWrite(access.BeginWrite(new[] { new WriteRequestInfo(Guid.NewGuid(), new Parameter(p.ID, "")) { Value = Value(p, pair.Substring(pair.IndexOf('=') + 1)) } }, null, null, null)).First();
                byte[] held;
                frame.Device.Read(p.Block.Name, p.ParameterName, p.ParameterElementName ?? "", out held);
                text += string.Format("{0} ({1}.{2}{3}, {4}): write {5}, device holds {6}", p.ID, p.Block.Name, p.ParameterName, string.IsNullOrEmpty(p.ParameterElementName) ? "" : "." + p.ParameterElementName, p.Type, write.ErrorInfo == null ? "ok" : "refused", Program.Hex(held));
                var read = (ReadResponseInfo)access.EndRead(access.BeginRead(new[] { new ReadRequestInfo(Guid.NewGuid(), new Parameter(p.ID, "")) }, null, null, null)).First();
                text += ", read " + (read.ErrorInfo == null ? Show(read.DataValue) : "failed");
                var entry = read.DataValue is EnumValue ? ((EnumValue)read.DataValue).Value : null;
                if (entry != null)
                {
                    var info = (ReadResponseInfo)access.EndRead(access.BeginRead(new[] { new ReadRequestInfo(Guid.NewGuid(), new Parameter(p.ID, ""), 0, DataAttributeType.DataInfo) }, null, null, null)).First();
                    var type = ((DatatypeInfoValue)info.DataValue).Value;
                    var label = type == null ? null : type.Enumerator.EnumEntries.FirstOrDefault(e => e.Index == entry.Index);
                    text += label == null ? " (no label)" : " (" + label.Label + ")";
                }
                text += "\n";
            }
            CommInterface.SetDevice(null);
            return text;
        }

        /// <summary>
        /// Saves values of the Rcct4 verification table (function 7007: its result and trend data are the function's
        /// own data, the rest FF parameters) to the data set through the FF instance data access, which stores them in
        /// the frame's database (StoreDataSet), shows the rows the database holds and loads them back from the restored
        /// data set (RestorDataSet, data set values). Input: id=value pairs (opaque values as hex bytes; none: no
        /// value).
        /// </summary>
        public static string FfDataSet(Frame frame, string[] input)
        {
            var builder = new VerficationFFParameterInfoBuilder(false);
            var parameters = builder.GetParameterInfo();
            var access = Adaptor(builder).InstanceDataAccess;
            var writes = input.Select(pair => new WriteRequestInfo(Guid.NewGuid(), new Parameter(Id(pair), "")) { Value = Value(parameters[Id(pair)], pair.Substring(pair.IndexOf('=') + 1)) }).ToList();
            var written = access.EndWrite(access.BeginWrite(writes, null, null, null)).ToList();
            var text = string.Concat(written.Select(w => string.Format("save {0}: {1}\n", w.Parameter.ID, w.ErrorInfo == null ? "ok" : "refused")));
            var rows = new ManagedDataSet[0];
            CommInterface.RestoreDataSet(ref rows);
            text += string.Concat(rows.Select(r => string.Format("data set row: block '{0}', parameter '{1}', element '{2}', symbol '{3}': {4}\n", r.BlockTag, r.ParaName, r.ElemName, r.SymbolName, r.UserInputParam)));
            var reads = input.Select(pair => new ReadRequestInfo(Guid.NewGuid(), new Parameter(Id(pair), ""), 0, DataAttributeType.DataSetValue)).ToList();
            var read = access.EndRead(access.BeginRead(reads, null, null, null)).Cast<ReadResponseInfo>();
            return text + string.Concat(read.Select(r => string.Format("load {0}: {1}\n", r.Parameter.ID, r.DataValue == null ? "(no value)" : Show(r.DataValue))));
        }

        /// <summary>
        /// Backup on FF: the backup function as an FF device's AFP.config names it (part 225's
        /// BackupParametersDtmFunctionAdaptor: part 219's function over the FF host and part 190's configuration table)
        /// reads the user and sensor parameters of ConfigParameters_FF.xml from the device in service and factory mode,
        /// saves them to the file and the frame reads the file. Input: the file, then device values (id=value, written
        /// through the table's FF device data access first).
        /// </summary>
        public static string Rcct4FfBackup(Frame frame, string[] input)
        {
            var builder = Connect(frame, new BackupParameterFFParameterInfoBuilder(false));
            WriteDevice(builder, input.Skip(1));
            var function = new BackupParametersDtmFunctionAdaptor();
            function.Initialize(Host());
            var backup = (BackupParametersResponse)Frame.SendToFunction(function, new BackupParametersRequest(Guid.NewGuid(), BackupScope.Both));
            var text = "backup: " + (backup.IsSucessuful ? "ok" : "failed") + "\n";
            if (backup.IsSucessuful)
            {
                var saved = (BackupToFileResponse)Frame.SendToFunction(function, new BackupToFileRequest(Guid.NewGuid(), input[0], backup.BackupData));
                var file = SerializationHelper.DeserializeBackupData<BackupParametersData>(input[0]);
                text += string.Format("save: {0}\nfile: sensor type \"{1}\"\n", saved.IsSucessuful ? "ok" : "failed", file.SensorTypeMsCode);
                foreach (var p in file.UserParameters.Select(p => Tuple.Create("user", p)).Concat(file.SensorParameters.Select(p => Tuple.Create("sensor", p))))
                {
                    text += string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} ({3}) = {4}\n", p.Item1, p.Item2.ItemId, p.Item2.DDVariableName, p.Item2.ConfigDatatype,
                        p.Item2.Value is EnumEntryStub ? ((EnumEntryStub)p.Item2.Value).Index : p.Item2.Value);
                }
            }
            byte[] key;
            frame.Device.Read("MTB", "DEVICE_KEY", "", out key);
            CommInterface.SetDevice(null);
            return text + "device MTB.DEVICE_KEY = " + Program.Hex(key) + "\n";
        }

        /// <summary>
        /// Download of user (function 7009, 0x1B61) or sensor parameters (7010, 0x1B62) on FF: the functions of part
        /// 188's FunctionManager (part 225's adaptors over part 221's FF functions and ConfigParameters_FF.xml). The
        /// device values given first are written and backed up to the file as rcct4ffbackup does, then the values after
        /// "/" change the device; the download function checks the file against the device and, where the check passes
        /// as the download screen judges it (I/O type, units, sensor type), writes the file's values in the table's
        /// download order in service mode; the backup function reads them back. Input: the file, UserParameters or
        /// SensorParameters, id=value pairs, "/", id=value pairs.
        /// </summary>
        public static string Rcct4FfDownloadParameters(Frame frame, string[] input)
        {
            var builder = Connect(frame, new BackupParameterFFParameterInfoBuilder(false));
            var change = Array.IndexOf(input, "/");
            WriteDevice(builder, input.Skip(2).Take(change - 2));
            var backup = new BackupParametersDtmFunctionAdaptor();
            backup.Initialize(Host());
            var data = (BackupParametersResponse)Frame.SendToFunction(backup, new BackupParametersRequest(Guid.NewGuid(), BackupScope.Both));
            var saved = (BackupToFileResponse)Frame.SendToFunction(backup, new BackupToFileRequest(Guid.NewGuid(), input[0], data.BackupData));
            WriteDevice(builder, input.Skip(change + 1));
            var sensor = input[1] == BackupScope.SensorParameters.ToString();
            var id = sensor ? 0x1B62 : 0x1B61;
            var function = new Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.FunctionManager().FunctionItems.Single(f => f.FunctionId == id).CreateBLFunction();
            function.Initialize(Host());
            var check = (RestoreParametersResponse)Frame.SendToFunction(function, new RestoreParametersRequest(Guid.NewGuid(), input[0], sensor ? BackupScope.SensorParameters : BackupScope.UserParameters));
            var refused = !check.IsSucessuful ? "check failed" : !sensor && check.IsIOTypeMismatch ? "I/O type mismatch" : !sensor && !check.IsUnitsCompatible ? "units incompatible"
                : check.IsSensorTypeMismatch ? "sensor type mismatch" : null;
            var response = refused == null ? (ConfirmedDownloadResponse)Frame.SendToFunction(function, new ConfirmedDownloadRequest(Guid.NewGuid()) { BackupFileLocation = input[0] }) : null;
            var read = (BackupParametersResponse)Frame.SendToFunction(backup, new BackupParametersRequest(Guid.NewGuid(), BackupScope.Both));
            var text = string.Format("function {0}: {1}\nsave: {2}\ncheck: {3}, sensor type mismatch {4}, I/O type mismatch {5}, units compatible {6}\ndownload: {7}\nread back: {8}\n",
                id, function.GetType().FullName, saved.IsSucessuful ? "ok" : "failed", check.IsSucessuful ? "ok" : "failed " + check.Details, check.IsSensorTypeMismatch, check.IsIOTypeMismatch,
                check.IsUnitsCompatible, refused != null ? "refused, " + refused : response.IsSucessuful ? "ok" : "failed " + response.Details, read.IsSucessuful ? "ok" : "failed");
            foreach (var p in read.IsSucessuful ? (sensor ? read.BackupData.SensorParameters : read.BackupData.UserParameters).Where(p => p.DownloadOrder.HasValue).OrderBy(p => p.DownloadOrder) : Enumerable.Empty<RcctConfigParametersInfo>())
            {
                text += string.Format(CultureInfo.InvariantCulture, "order {0} {1} = {2}\n", p.DownloadOrder, p.DDVariableName, p.Value is EnumEntryStub ? ((EnumEntryStub)p.Value).Index : p.Value);
            }
            byte[] key;
            frame.Device.Read("MTB", "DEVICE_KEY", "", out key);
            CommInterface.SetDevice(null);
            return text + "device MTB.DEVICE_KEY = " + Program.Hex(key) + "\n";
        }

        /// <summary>
        /// Advanced concentration on FF: the function an FF device's AFP.config names for 7001 (part 225's
        /// AdvancedDtmFunctionAdaptor: part 220's function over the FF host and part 190's advanced concentration table)
        /// fits the concentration over the density at each temperature and writes the coefficients and the name to a
        /// set of the device; then the function's check of the set and the set's name as the function reads them, and
        /// the set's parameters that the device holds not 0 (a set outside 1 to 4 is refused: the device holds 0 in
        /// every parameter of the table). Input as for rcct4advancedconcentrationwrite.
        /// </summary>
        public static string Rcct4FfAdvancedConcentrationWrite(Frame frame, string[] input)
        {
            var parameters = Connect(frame, new AdvancedConcentrationFFParameterInfoBuilder(false)).GetParameterInfo().Values;
            var function = new AdvancedDtmFunctionAdaptor();
            function.Initialize(Host());
            var invokeId = Guid.NewGuid();
            var set = int.Parse(input[0]);
            var write = Rcct4Jobs.AdvancedWrite(function, invokeId, "RCCT4", input);
            var check = (ReadCoefficientDtmResponseMessage)Frame.SendToFunction(function, new ReadCoefficientDtmRequestMessage(invokeId, set));
            var name = ((ReadSetInfoDtmResponseMessage)Frame.SendToFunction(function, new ReadSetInfoDtmRequestMessage(invokeId))).SetInfo.FirstOrDefault(s => s.SetNumber == set);
            var text = string.Format("write: {0}\nread: set {1} has coefficients: {2}, name {3}\n", write.HasError ? "failed" : "ok", set,
                check == null ? "no answer" : check.HasCoefficient.ToString(), name == null ? "(none)" : "\"" + name.SetName + "\"");
            Func<FFParameterInfo, byte[]> held = p => { byte[] value; frame.Device.Read(p.Block.Name, p.ParameterName, p.ParameterElementName ?? "", out value); return value; };
            foreach (var p in parameters.Where(p => p.ID.EndsWith("_set" + set) && held(p).Any(b => b != 0)))
            {
                text += string.Format(CultureInfo.InvariantCulture, "device {0}.{1} ({2}) = {3}\n", p.Block.Name, p.ParameterName, p.ID, p.Type == ParameterValueType.Float ? (object)BitConverter.ToSingle(held(p).Reverse().ToArray(), 0)
                    : p.Type == ParameterValueType.String ? "\"" + System.Text.Encoding.ASCII.GetString(held(p)).TrimEnd('\0') + "\"" : held(p)[0]);
            }
            text += parameters.All(p => held(p).All(b => b == 0)) ? "device: every parameter of the table holds 0\n" : "";
            CommInterface.SetDevice(null);
            return text;
        }

        /// <summary>
        /// Gives the device stand-in the parameters of the table (zero; not the function's own data, which has no
        /// block) and connects CommInterface to it; returns the table.
        /// </summary>
        internal static IParameterInfoBuilder Connect(Frame frame, IParameterInfoBuilder builder)
        {
            foreach (var p in builder.GetParameterInfo().Values.Where(p => p.Block != null))
            {
                if (p.IsReadByIndex)
                {
                    // Block and parameter hold the numbers whose sum is the object index (part 189's adaptor).
                    frame.Device.Define((ushort)(ushort.Parse(p.Block.Name) + ushort.Parse(p.ParameterName)), 0, new byte[p.DataLength]);
                    continue;
                }
                frame.Device.Define(p.Block.Name, p.ParameterName, p.ParameterElementName ?? "", new byte[p.DataLength]);
            }
            CommInterface.SetDevice(frame.Device);
            return builder;
        }

        /// <summary>Writes the values (id=value) through the table's FF device data access.</summary>
        internal static void WriteDevice(IParameterInfoBuilder builder, IEnumerable<string> pairs)
        {
            var access = Adaptor(builder).DeviceDataAccess;
            access.EndWrite(access.BeginWrite(pairs.Select(pair => new WriteRequestInfo(Guid.NewGuid(), new Parameter(Id(pair), ""))
                { Value = Value(builder.GetParameterInfo()[Id(pair)], pair.Substring(pair.IndexOf('=') + 1)) }).ToList(), null, null, null));
        }

        /// <summary>
        /// The FF function adaptor that part 225's functions work with: the host's function adaptor (part 188's, over
        /// part 189's AdvanceFunctionAdaptor) wrapped with the function's parameter table.
        /// </summary>
        private static IFunctionAdaptor Adaptor(IParameterInfoBuilder builder)
        {
            return new FFFunctionAdaptor(Host(), builder);
        }

        /// <summary>
        /// The host's function adaptor (part 188's, over part 189's AdvanceFunctionAdaptor with the online state that
        /// part 189's FunctionController.SetFunctionAdaptor gives it: CommInterface's connection).
        /// </summary>
        internal static IFunctionAdaptor Host()
        {
            var host = new Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor.FunctionAdaptor();
            host.Initialize(new Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.AdvanceFunctionAdaptor { OnlinState = new Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers.OnlineStateAdaptor(null) });
            return host;
        }

        private static string Id(string pair)
        {
            return pair.Substring(0, pair.IndexOf('='));
        }

        /// <summary>The value a function hands the data access for a parameter of the table's type.</summary>
        private static DataValue Value(FFParameterInfo p, string text)
        {
            switch (p.Type)
            {
                case ParameterValueType.Float:
                    return new FloatValue(float.Parse(text, CultureInfo.InvariantCulture));
                case ParameterValueType.Enum:
                    return new EnumValue(new EnumEntry(uint.Parse(text), ""));
                case ParameterValueType.String:
                    return new StringValue(text);
                case ParameterValueType.BitArray:
                    return new BinaryBitArrayValue(new BitArray(text.Select(c => c == '1').ToArray()));
                case ParameterValueType.Int:
                    return new IntValue(int.Parse(text));
                case ParameterValueType.UInt8:
                case ParameterValueType.UInt16:
                case ParameterValueType.UInt32:
                case ParameterValueType.Short:
                    return new UIntValue(uint.Parse(text));
                default:
                    return p.DataValueType == Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype.Float ? (DataValue)new FloatValue(float.Parse(text, CultureInfo.InvariantCulture))
                        : text.Length == 0 ? null : new BinaryByteArrayValue(text.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray());
            }
        }

        private static string Show(DataValue value)
        {
            if (value is FloatValue)
                return ((FloatValue)value).Value.ToString("R", CultureInfo.InvariantCulture);
            if (value is EnumValue)
                return ((EnumValue)value).Value == null ? "(no entry)" : ((EnumValue)value).Value.Index.ToString();
            if (value is StringValue)
                return "\"" + ((StringValue)value).Value + "\"";
            if (value is BinaryBitArrayValue)
                return string.Concat(((BinaryBitArrayValue)value).Value.Cast<bool>().Select(b => b ? '1' : '0'));
            if (value is BinaryByteArrayValue)
                return Program.Hex(((BinaryByteArrayValue)value).Value);
            return value == null ? "(none)" : Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }
    }
}
