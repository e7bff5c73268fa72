/*
 * Holds the outcome of one verification run as one binary-serializable object: report header data,
 * standard results taken with and without flow, enhanced analog, pulse, insulation and transmitter
 * results, and the IO validity flags that say which enhanced items count. A static Instance,
 * created by the static constructor, is the shared result that callers read and fill in. The
 * serialization methods turn Instance, or a result passed in, into bytes with BinaryFormatter and
 * back, and a load replaces Instance only when it succeeds. The summary properties and the
 * Get...TotalResult methods build fresh rows on every call from the stored details, merging flow
 * and no-flow entries and folding several outcomes into one with the static combining rules.
 */
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Report;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// There's validation results
    /// </summary>
    [Serializable]
    public class VerificationToolResult
    {
        #region Serialization

        /// <summary>
        /// serialize the result
        /// </summary>
        /// <returns></returns>
        public static byte[] GetSericalizedVerificationResult()
        {
            // Serializes the shared Instance, so the bytes hold whatever the rest of the program
            // has written into it so far; DesericalizeVerificationResult restores them. Any
            // serialization exception reaches the caller, because nothing on this path catches it.
            return SericalizeVerificationResult(VerificationToolResult.Instance);
        }

        /// <summary>
        /// deserialize the save data into verification result
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static bool DesericalizeVerificationResult(byte[] bytes)
        {
            // Any exception raised while restoring becomes false: a SerializationException from
            // the binder for a rejected type, a formatter error on damaged bytes, or an
            // InvalidCastException when the root object is not a VerificationToolResult. Instance
            // keeps its old value in every failing case.
            try
            {
                // A null array returns false before a stream is built.
                if (bytes == null) return false;
                var ret = DesericalizeToVerificationResult(bytes);
                if (ret != null)
                {
                    // Instance is swapped only after the whole graph has been rebuilt, so
                    // half-read data never becomes the shared result. Code that kept a reference
                    // to the earlier Instance still sees the earlier object.
                    VerificationToolResult.Instance = ret;
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// serialize the given result, e.g. the result of one wizard
        /// </summary>
        public static byte[] GetSericalizedVerificationResult(VerificationToolResult results)
        {
            // Same serialization as the parameterless overload, but for any result object, such as
            // one held apart from the shared Instance. Instance is neither read nor changed.
            return SericalizeVerificationResult(results);
        }

        /// <summary>
        /// deserialize the save data into a new result; Instance is left as it is. Null when the
        /// data is missing or cannot be restored.
        /// </summary>
        public static VerificationToolResult DesericalizeToNewVerificationResult(byte[] bytes)
        {
            try
            {
                // Unlike DesericalizeVerificationResult, which reports only success, this hands
                // the restored object back to the caller. Null input and every exception both
                // yield null.
                return bytes == null ? null : DesericalizeToVerificationResult(bytes);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// serialization process
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        private static byte[] SericalizeVerificationResult(VerificationToolResult results)
        {
            //Serializing start ========
            MemoryStream stream = new MemoryStream();

            // BinaryFormatter writes every instance field, private ones included, and follows
            // references into nested objects. Each type reached, such as the device models and
            // result item types, therefore has to be serializable, or Serialize throws. The static
            // Instance is not part of the output.
            BinaryFormatter formatter = new BinaryFormatter();
            // Any exception from Serialize leaves this method uncaught and reaches the caller of
            // the public overloads.
            formatter.Serialize(stream, results);

            // Convert to Binary format
            byte[] binarydata = stream.ToArray();
            //Serializing finished --------
            return binarydata;
        }

        /// <summary>
        /// deserialization process
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static VerificationToolResult DesericalizeToVerificationResult(byte[] bytes)
        {
            //Deserializing start ==========
            MemoryStream stream = new MemoryStream(bytes);
            // The binder has to be assigned before Deserialize runs, because the formatter
            // resolves each type name as it reads it. Without the binder, any type the default
            // lookup can find would be accepted.
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new VerificationResultBinder();
            // The cast fails with InvalidCastException if the stream's root object is some other
            // allowed type; both public callers catch this.
            return (VerificationToolResult)formatter.Deserialize(stream);
        }

        /// <summary>
        /// Restricts deserialization to the types a verification result is built of
        /// </summary>
        private sealed class VerificationResultBinder : SerializationBinder
        {
            /// <summary>
            /// Receives the assembly name and type name read from the stream and joins them into an
            /// assembly-qualified name for Type.GetType.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unknown name yield null instead of an exception, so
                // unresolvable names and disallowed types both leave through the one throw below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowedType(type))
                {
                    // Throwing here aborts the whole deserialization; the public methods turn it
                    // into false or null.
                    throw new SerializationException("Unexpected type in saved data: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Admits arrays of allowed elements, generic types whose definition and every type
            /// argument are allowed, a fixed set of framework value types, string, any enum, and
            /// types from the project's own assemblies.
            /// </summary>
            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays are judged by their element type, recursively. For example
                    // VerificationResult[][] is checked as VerificationResult[] and then as
                    // VerificationResult.
                    return IsAllowedType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    // The open definition is checked separately from the arguments, so for
                    // List<VerificationResult> the definition List<> is tested here and
                    // VerificationResult below.
                    Type definition = type.GetGenericTypeDefinition();
                    bool knownDefinition = definition == typeof(Nullable<>)
                        || definition.Namespace == "System.Collections.Generic"
                        || definition.Namespace == "System.Collections.ObjectModel"
                        || IsOwnAssembly(definition);
                    // Every type argument must pass as well. Nullable<DateTime> passes because
                    // Nullable<> and DateTime are both allowed, while a List<> of a type outside
                    // these rules is rejected although List<> itself is known.
                    return knownDefinition && type.GetGenericArguments().All(IsAllowedType);
                }
                // Leaf types. IsEnum accepts an enum from any assembly, not only the project's
                // own.
                return type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan)
                    || type == typeof(Guid) || IsOwnAssembly(type);
            }

            /// <summary>
            /// The own assemblies are the one holding this class, the one holding DeviceInfo and the one holding
            /// VerificationResult; these may be the same assembly. A device family's own result and
            /// device summary types (derived from the ones here) are allowed too.
            /// </summary>
            private static bool IsOwnAssembly(Type type)
            {
                // Compares against three assemblies and also accepts any subclass of
                // VerificationToolResult or DeviceBasicInformationModel, so a derived result or
                // model defined in another assembly still passes.
                return type.Assembly == typeof(VerificationToolResult).Assembly
                    || typeof(VerificationToolResult).IsAssignableFrom(type)
                    || typeof(DeviceBasicInformationModel).IsAssignableFrom(type)
                    || type.Assembly == typeof(VerificationResult).Assembly
                    || type.Assembly == typeof(Welbetor.IA.Device.AdvFunc.Datatypes.DeviceInfo).Assembly;
            }
        }

        #endregion

        /// <summary>
        /// Runs once, before the first use of any static member, so Instance already holds an empty
        /// result the first time anyone reads it. It stays non-null unless a caller assigns null to
        /// the public setter.
        /// </summary>
        static VerificationToolResult()
        {
            Instance = new VerificationToolResult();
        }
        /// <summary>
        /// A static property, so it is shared by the whole process and is not part of any
        /// serialized data. A successful DesericalizeVerificationResult replaces it.
        /// </summary>
        public static VerificationToolResult Instance { get; set; }


        #region Common Report Properties

        /// <summary>
        /// Defaults to Integral. MakeDeviceBasicInfoModel passes true to the device info creator
        /// only while this value is still Integral.
        /// </summary>
        private EnumFlowSensorType flowSensorType = EnumFlowSensorType.Integral;

        /// <summary>
        /// Flow sensor type
        /// </summary>
        public EnumFlowSensorType FlowSensorType
        {
            get { return flowSensorType; }
            set { flowSensorType = value; }
        }


        /// <summary>
        /// Defaults to New for a fresh result. A loaded result carries whatever value was saved.
        /// </summary>
        private EnumDataLoadOptionType dataLoadOption = EnumDataLoadOptionType.New;

        /// <summary>
        /// Data load option
        /// </summary>
        public EnumDataLoadOptionType DataLoadOption
        {
            get { return dataLoadOption; }
            set { dataLoadOption = value; }
        }

        /// <summary>
        /// Drawer name
        /// </summary>
        public string ReportDrawer { get; set; }

        /// <summary>
        /// Comments
        /// </summary>
        public string ReportComments { get; set; }

        /// <summary>
        /// Null means that no report date has been fixed yet. The property getter fills it in when
        /// it is first read.
        /// </summary>
        private DateTime? reportDate = null;

        /// <summary>
        /// Report Date
        /// </summary>
        public DateTime? ReportDate
        {
            get
            {
                // The first read stores the current time, and every later read returns that same
                // moment. The formatter saves the field, not the property, so a result saved
                // before any read carries null and takes a new time on its first read after
                // loading.
                if (!reportDate.HasValue)
                {
                    reportDate = System.DateTime.Now;
                }
                return reportDate;
            }
            set { reportDate = value; }
        }

        /// <summary>
        /// Device Model
        /// </summary>
        public DeviceBasicInformationModel DeviceInfoModel { get; protected set; }


        /// <summary>
        /// Has some wrong device info
        /// </summary>
        public bool HasSomeDeviceInfoWrong { get; protected set; }

        /// <summary>
        /// Make device Basic inf model
        /// </summary>
        public bool MakeDeviceBasicInfoModel()
        {
            // An empty model is set first, so if CreateDeviceBasicInfos throws, DeviceInfoModel
            // holds this empty model rather than one left over from an earlier call.
            DeviceInfoModel = new DeviceBasicInformationModel();
            DeviceBasicInfoCreater devCreater = new DeviceBasicInfoCreater();
            DeviceBasicInformationModel model = null;
            // The creator's return value is stored in HasSomeDeviceInfoWrong and also returned.
            // The second argument is true only when FlowSensorType is Integral.
            HasSomeDeviceInfoWrong = devCreater.CreateDeviceBasicInfos(out model, FlowSensorType == EnumFlowSensorType.Integral);
            // The model produced through the out parameter replaces the empty placeholder.
            DeviceInfoModel = model;
            return HasSomeDeviceInfoWrong;
        }

        /// <summary>
        /// Make device basic info model from one wizard's variables; a device family's result
        /// overrides it, this base builds the shared summary above.
        /// </summary>
        public virtual bool MakeDeviceBasicInfoModel(IDeviceVariableManager variables)
        {
            // The base version ignores the variables and builds the shared summary. An override
            // can use them for its own device family.
            return MakeDeviceBasicInfoModel();
        }



        #endregion




        #region Standard Report Properties





        #region Standard Report Properties : Circuit verification


        /// <summary>
        /// Standard : circuit verification results with and without flow
        /// </summary>
        public List<StandardVerificationResult> CircuitVerificationResults
        {

            // Builds a new list on every read, so changes made to the returned list never reach
            // FlowCircuitVerificationResults or NoFlowCircuitVerificationResults.
            get
            {
                // Three cases. With both lists filled, entries are matched by name. With only one
                // filled, that list is used alone and the missing side is shown as Unexecuted at
                // DateTime.MinValue. With both empty, the result is null rather than an empty
                // list, so callers must check for null.
                if (FlowCircuitVerificationResults.Count != 0 && NoFlowCircuitVerificationResults.Count != 0)
                {
                    // A cross join that keeps pairs with equal Name, so an entry present on only
                    // one side is dropped. For example, flow [A, B] with no-flow [B, C] gives a
                    // single row, B. A name that appears twice on one side and once on the other
                    // gives two rows. String == treats two null names as equal, so null-named
                    // entries pair up in this branch.
                    var listSource = from x in FlowCircuitVerificationResults
                                     from y in NoFlowCircuitVerificationResults
                                     select new { x, y } into c
                                     where c.x.Name == c.y.Name
                                     select c;

                    // Example: flow A is NG at 10:00 and no-flow A is Skip at 11:00. The
                    // two-argument GetTotalResult gives NG, and GetLastTime gives 11:00 as
                    // TotalLastTime.
                    var list = listSource.Select(c => new StandardVerificationResult()
                    {
                        Name = c.x.Name,
                        FlowResult = c.x.Result,
                        NoFlowResult = c.y.Result,
                        TotalResult = GetTotalResult(c.x.Result, c.y.Result),
                        FlowLastTime = c.x.LastTime,
                        NoFlowLastTime = c.y.LastTime,
                        TotalLastTime = GetLastTime(c.x.LastTime, c.y.LastTime),
                    });

                    return list.ToList();
                }
                else if (FlowCircuitVerificationResults.Count != 0)
                {
                    // Only flow data exists, so entries with a null Name are skipped. The flow
                    // values are used both as the flow column and as the total.
                    var list = FlowCircuitVerificationResults.Where(x => x.Name != null).Select(x => new StandardVerificationResult()
                    {
                        Name = x.Name,
                        FlowResult = x.Result,
                        NoFlowResult = VerificationResults.Unexecuted,
                        TotalResult = x.Result,
                        FlowLastTime = x.LastTime,
                        NoFlowLastTime = DateTime.MinValue,
                        TotalLastTime = x.LastTime,
                    });

                    return list.ToList();
                }
                else if (NoFlowCircuitVerificationResults.Count != 0)
                {
                    // Mirror of the flow-only case: null names are skipped, and the no-flow values
                    // fill both the no-flow column and the total.
                    var list = NoFlowCircuitVerificationResults.Where(y => y.Name != null).Select(y => new StandardVerificationResult()
                    {
                        Name = y.Name,
                        FlowResult = VerificationResults.Unexecuted,
                        NoFlowResult = y.Result,
                        TotalResult = y.Result,
                        FlowLastTime = DateTime.MinValue,
                        NoFlowLastTime = y.LastTime,
                        TotalLastTime = y.LastTime,
                    });

                    return list.ToList();
                }
                else
                {
                    // Null signals that neither measurement has run.
                    return null;
                }
            }
        }
        #endregion

        #region Standard Report Properties : device

        /// <summary>
        /// Standard : device status results with and without flow
        /// </summary>
        public List<StandardVerificationResult> DeviceStatusResults
        {

            get
            {
                // Same three cases and name join as CircuitVerificationResults, applied to the
                // device status lists. Null comes back when both lists are empty.
                if (FlowDeviceStatusResults.Count != 0 && NoFlowDeviceStatusResults.Count != 0)
                {
                    var listSource = from x in FlowDeviceStatusResults
                                     from y in NoFlowDeviceStatusResults
                                     select new { x, y } into c
                                     where c.x.Name == c.y.Name
                                     select c;

                    // Each matched pair gets its total from the two-argument GetTotalResult and
                    // the later of its two times.
                    var list = listSource.Select(c => new StandardVerificationResult()
                     {
                         Name = c.x.Name,
                         FlowResult = c.x.Result,
                         NoFlowResult = c.y.Result,
                         TotalResult = GetTotalResult(c.x.Result, c.y.Result),
                         FlowLastTime = c.x.LastTime,
                         NoFlowLastTime = c.y.LastTime,
                         TotalLastTime = GetLastTime(c.x.LastTime, c.y.LastTime),
                     });

                    return list.ToList();
                }
                else if (FlowDeviceStatusResults.Count != 0)
                {
                    // Flow-only rows. Null names are filtered out, and the no-flow side is
                    // reported as Unexecuted at DateTime.MinValue.
                    var list = FlowDeviceStatusResults.Where(x => x.Name != null).Select(x => new StandardVerificationResult()
                    {
                        Name = x.Name,
                        FlowResult = x.Result,
                        NoFlowResult = VerificationResults.Unexecuted,
                        TotalResult = x.Result,
                        FlowLastTime = x.LastTime,
                        NoFlowLastTime = DateTime.MinValue,
                        TotalLastTime = x.LastTime,
                    });

                    return list.ToList();
                }
                else if (NoFlowDeviceStatusResults.Count != 0)
                {
                    // No-flow-only rows, built the same way with the sides swapped.
                    var list = NoFlowDeviceStatusResults.Where(y => y.Name != null).Select(y => new StandardVerificationResult()
                    {
                        Name = y.Name,
                        FlowResult = VerificationResults.Unexecuted,
                        NoFlowResult = y.Result,
                        TotalResult = y.Result,
                        FlowLastTime = DateTime.MinValue,
                        NoFlowLastTime = y.LastTime,
                        TotalLastTime = y.LastTime,
                    });

                    return list.ToList();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the later of two times. When they are equal, the second is returned, which is
        /// the same value.
        /// </summary>
        private DateTime GetLastTime(DateTime lastTime1, DateTime lastTime2)
        {
            return lastTime1 > lastTime2 ? lastTime1 : lastTime2;
        }

        #endregion

        #region Standard Report Properties : connect status

        /// <summary>
        /// Standard : cable connect status
        /// </summary>
        public StandardVerificationResult ConnectStatusResults
        {
            get
            {
                // A new object on every read. TotalResult and TotalLastTime are copied from
                // LastCableConnectStatusResult rather than computed from the flow and no-flow
                // results.
                return new StandardVerificationResult()
                {
                    Name = Resources.Resources.Label_Cable_Connect_Status,
                    FlowResult = FlowCableConnectStatusResult.Result,
                    NoFlowResult = NoFlowCableConnectStatusResult.Result,
                    FlowLastTime = FlowCableConnectStatusResult.LastTime,
                    TotalResult = LastCableConnectStatusResult.Result,
                    NoFlowLastTime = NoFlowCableConnectStatusResult.LastTime,
                    TotalLastTime = LastCableConnectStatusResult.LastTime
                };
            }
        }

        #endregion

        #region Standard Report Properties : indicator status

        /// <summary>
        /// Standard : indicator status
        /// </summary>
        public StandardVerificationResult IndicatorStatusResults
        {
            get
            {
                // A new object on every read. As with the cable row, the total column comes from
                // LastIndicatorStatusResult and is not folded from the two sides.
                return new StandardVerificationResult()
                {
                    Name = Resources.Resources.Label_Indicator_Status,
                    FlowResult = FlowIndicatorStatusResult.Result,
                    NoFlowResult = NoFlowIndicatorStatusResult.Result,
                    FlowLastTime = FlowIndicatorStatusResult.LastTime,
                    TotalResult = LastIndicatorStatusResult.Result,
                    NoFlowLastTime = NoFlowIndicatorStatusResult.LastTime,
                    TotalLastTime = LastIndicatorStatusResult.LastTime
                };
            }
        }
        #endregion

        #endregion

        #region Details Report Properties

        #region Details Report Properties : circuit

        /// <summary>
        /// The list fields start empty and can be replaced through the setters. The summary
        /// properties and GetCircuitTotalResult read Count without a null check, so these lists
        /// must never be set to null.
        /// </summary>
        private List<VerificationResult> flowCircuitVerificationResults
            = new List<VerificationResult>();

        /// <summary>
        /// Details
        /// 
        /// Command[0x0100]
        /// </summary>
        public List<VerificationResult> FlowCircuitVerificationResults
        {
            get { return flowCircuitVerificationResults; }
            set { flowCircuitVerificationResults = value; }
        }

        /// <summary>
        /// The no-flow counterpart of the flow circuit list. It is joined with that list by Name in
        /// CircuitVerificationResults.
        /// </summary>
        private List<VerificationResult> noFlowCircuitVerificationResults
            = new List<VerificationResult>();

        /// <summary>
        /// Details
        /// 
        /// Command[0x0100]
        /// </summary>
        public List<VerificationResult> NoFlowCircuitVerificationResults
        {
            get { return noFlowCircuitVerificationResults; }
            set { noFlowCircuitVerificationResults = value; }
        }


        /// <summary>
        /// The magnetic, excitation and calculation circuit results are each held as a single
        /// object per side, starting as an empty VerificationResult, and are not used by the
        /// summaries in this class.
        /// </summary>
        private VerificationResult flowMagneticCircuitVerificationResults
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x1111]
        /// </summary>
        public VerificationResult FlowMagneticCircuitVerificationResult
        {
            get { return flowMagneticCircuitVerificationResults; }
            set { flowMagneticCircuitVerificationResults = value; }
        }

        private VerificationResult noFlowMagneticCircuitVerificationResults
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x1111]
        /// </summary>
        public VerificationResult NoFlowMagneticCircuitVerificationResult
        {
            get { return noFlowMagneticCircuitVerificationResults; }
            set { noFlowMagneticCircuitVerificationResults = value; }
        }

        private VerificationResult flowExcitationCircuitVerificationResults
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x1112]
        /// </summary>
        public VerificationResult FlowExcitationCircuitVerificationResult
        {
            get { return flowExcitationCircuitVerificationResults; }
            set { flowExcitationCircuitVerificationResults = value; }
        }

        private VerificationResult noFlowExcitationCircuitVerificationResults
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x1112]
        /// </summary>
        public VerificationResult NoFlowExcitationCircuitVerificationResult
        {
            get { return noFlowExcitationCircuitVerificationResults; }
            set { noFlowExcitationCircuitVerificationResults = value; }
        }

        private VerificationResult flowCalculationCircuitVerificationResults
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x1113]
        /// </summary>
        public VerificationResult FlowCalculationCircuitVerificationResult
        {
            get { return flowCalculationCircuitVerificationResults; }
            set { flowCalculationCircuitVerificationResults = value; }
        }

        private VerificationResult noFlowCalculationCircuitVerificationResults
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x1113]
        /// </summary>
        public VerificationResult NoFlowCalculationCircuitVerificationResult
        {
            get { return noFlowCalculationCircuitVerificationResults; }
            set { noFlowCalculationCircuitVerificationResults = value; }
        }
        #endregion

        #region Details Report Properties : device
        /// <summary>
        /// Feeds DeviceStatusResults. Like the circuit lists, it must stay non-null because its
        /// Count is read without a check.
        /// </summary>
        private List<VerificationResult> flowDeviceStatusResults
            = new List<VerificationResult>();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x4002 0x5000 0x7000 0x7001]
        /// </summary>
        public List<VerificationResult> FlowDeviceStatusResults
        {
            get { return flowDeviceStatusResults; }
            set { flowDeviceStatusResults = value; }
        }

        /// <summary>
        /// The no-flow side of the device status join.
        /// </summary>
        private List<VerificationResult> noflowDeviceStatusResults
            = new List<VerificationResult>();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x4002 0x5000 0x7000 0x7001]
        /// </summary>
        public List<VerificationResult> NoFlowDeviceStatusResults
        {
            get { return noflowDeviceStatusResults; }
            set { noflowDeviceStatusResults = value; }
        }
        #endregion

        #region Details Report Properties : alarm
        /// <summary>
        /// The flow, no-flow and last alarm check results are plain holders. Each starts as an
        /// empty VerificationResult that the setters replace.
        /// </summary>
        private VerificationResult flowAlarmCheckResults
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x7030]
        /// </summary>
        public VerificationResult FlowAlarmCheckResult
        {
            get { return flowAlarmCheckResults; }
            set { flowAlarmCheckResults = value; }
        }

        private VerificationResult noflowAlarmCheckResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x7030]
        /// </summary>
        public VerificationResult NoFlowAlarmCheckResult
        {
            get { return noflowAlarmCheckResult; }
            set { noflowAlarmCheckResult = value; }
        }


        private VerificationResult lastAlarmCheckResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x7030]
        /// </summary>
        public VerificationResult LastAlarmCheckResult
        {
            get { return lastAlarmCheckResult; }
            set { lastAlarmCheckResult = value; }
        }

        /// <summary>
        /// Starts already named with the device status label and Unexecuted, so
        /// GetDeviceStatusTotalResult yields a labelled row even before any check has run.
        /// </summary>
        private VerificationResult lastDeviceStatusResult = new VerificationResult()
            {
                Name = Resources.Resources.Label_Standard_DeviceStatus,
                Result = VerificationResults.Unexecuted
            };


        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x4002 0x5000 0x7000 0x7001 0x7030]
        /// </summary>
        public VerificationResult LastDeviceStatusResult
        {
            get { return lastDeviceStatusResult; }
            set { lastDeviceStatusResult = value; }
        }



        /// <summary>
        /// The three alarm history holders follow the same flow, no-flow and last pattern, each
        /// starting empty.
        /// </summary>
        private VerificationResult flowAlarmHistoryResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Alarm history with flow
        /// </summary>
        public VerificationResult FlowAlarmHistoryResult
        {
            get { return flowAlarmHistoryResult; }
            set { flowAlarmHistoryResult = value; }
        }

        private VerificationResult noflowAlarmHistoryResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Alarm history without flow
        /// </summary>
        public VerificationResult NoFlowAlarmHistoryResult
        {
            get { return noflowAlarmHistoryResult; }
            set { noflowAlarmHistoryResult = value; }
        }


        private VerificationResult lastAlarmHistoryResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Last alarm history
        /// </summary>
        public VerificationResult LastAlarmHistoryResult
        {
            get { return lastAlarmHistoryResult; }
            set { lastAlarmHistoryResult = value; }
        }
        #endregion

        #region Details Report Properties : connect status
        /// <summary>
        /// The flow and no-flow cable results fill the side columns of ConnectStatusResults.
        /// </summary>
        private VerificationResult flowCableConnectStatusResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x4011 0x4012 0x4013]
        /// </summary>
        public VerificationResult FlowCableConnectStatusResult
        {
            get { return flowCableConnectStatusResult; }
            set { flowCableConnectStatusResult = value; }
        }


        private VerificationResult noFlowCableConnectStatusResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x4011 0x4012 0x4013]
        /// </summary>
        public VerificationResult NoFlowCableConnectStatusResult
        {
            get { return noFlowCableConnectStatusResult; }
            set { noFlowCableConnectStatusResult = value; }
        }

        /// <summary>
        /// Supplies the total column of ConnectStatusResults.
        /// </summary>
        private VerificationResult lastCableConnectStatusResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x4011 0x4012 0x4013]
        /// </summary>
        public VerificationResult LastCableConnectStatusResult
        {
            get { return lastCableConnectStatusResult; }
            set { lastCableConnectStatusResult = value; }
        }



        /// <summary>
        /// Separate from lastCableConnectStatusResult. This one feeds
        /// GetConnectionStatusTotalResult.
        /// </summary>
        private VerificationResult lastConnectStatusResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x4011 0x4012 0x4013]
        /// </summary>
        public VerificationResult LastConnectStatusResult
        {
            get { return lastConnectStatusResult; }
            set { lastConnectStatusResult = value; }
        }
        #endregion

        #region Details Report Properties : indicator status

        /// <summary>
        /// The flow and no-flow indicator results fill the side columns of IndicatorStatusResults.
        /// </summary>
        private VerificationResult flowIndicatorStatusResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x7030]
        /// </summary>
        public VerificationResult FlowIndicatorStatusResult
        {
            get { return flowIndicatorStatusResult; }
            set { flowIndicatorStatusResult = value; }
        }

        private VerificationResult noFlowIndicatorStatusResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x7030]
        /// </summary>
        public VerificationResult NoFlowIndicatorStatusResult
        {
            get { return noFlowIndicatorStatusResult; }
            set { noFlowIndicatorStatusResult = value; }
        }

        /// <summary>
        /// Used twice: as the total column of IndicatorStatusResults and as one input to
        /// GetIndicatorStatusTotalResult.
        /// </summary>
        private VerificationResult lastIndicatorStatusResult
            = new VerificationResult();

        /// <summary>
        /// Details
        /// 
        /// Command[0x4001 0x7030]
        /// </summary>
        public VerificationResult LastIndicatorStatusResult
        {
            get { return lastIndicatorStatusResult; }
            set { lastIndicatorStatusResult = value; }
        }

        #endregion

        #region Details Report Properties : Physical Appearence

        /// <summary>
        /// The flow sensor and transmitter appearance results are folded together in
        /// GetPhysicalAppearanceTotalResult.
        /// </summary>
        private VerificationResult physicalAppearenceFlowSensorResult
            = new VerificationResult();

        /// <summary>
        /// 
        /// Details
        /// 
        /// Flow Sensor
        /// </summary>
        public VerificationResult PhysicalAppearenceFlowSensorResult
        {
            get { return physicalAppearenceFlowSensorResult; }
            set { physicalAppearenceFlowSensorResult = value; }
        }

        private VerificationResult physicalAppearenceTransmitterResult
            = new VerificationResult();

        /// <summary>
        /// 
        /// Details
        /// 
        /// Transmitter
        /// </summary>
        public VerificationResult PhysicalAppearenceTransmitterResult
        {
            get { return physicalAppearenceTransmitterResult; }
            set { physicalAppearenceTransmitterResult = value; }
        }

        /// <summary>
        /// Combined with LastIndicatorStatusResult in GetIndicatorStatusTotalResult.
        /// </summary>
        private VerificationResult lcdDisplayResult
            = new VerificationResult();

        /// <summary>
        /// 
        /// Details
        /// 
        /// LCD Display
        /// </summary>
        public VerificationResult LcdDisplayResult
        {
            get { return lcdDisplayResult; }
            set { lcdDisplayResult = value; }
        }

        #endregion

        #region Total Result

        /// <summary>
        /// 
        /// Circuit total
        /// </summary>
        /// <returns></returns>
        public StandardVerificationResult GetCircuitTotalResult()
        {
            // Reads from the shared Instance, not from this object. Positions 0, 1 and 2 of each
            // non-empty circuit list are taken as the three circuit checks, so a non-empty list
            // with fewer than three entries makes ElementAt throw ArgumentOutOfRangeException.
            // Each side's time comes from its first entry only.
            StandardVerificationResult ret = new StandardVerificationResult();

            // Every input starts as Unexecuted, so an empty side folds to Unexecuted through the
            // all-equal branch of the three-argument rule.
            VerificationResults flowEmagneticResult = VerificationResults.Unexecuted;
            VerificationResults flowExicitationCircuitResult = VerificationResults.Unexecuted;
            VerificationResults flowAceeISOResult = VerificationResults.Unexecuted;
            VerificationResults noFlowEmagneticResult = VerificationResults.Unexecuted;
            VerificationResults noFlowExicitationCircuitResult = VerificationResults.Unexecuted;
            VerificationResults noFlowAceeISOResult = VerificationResults.Unexecuted;
            DateTime flowTime = DateTime.MinValue;
            DateTime noFlowTime = DateTime.MinValue;
            if (Instance.FlowCircuitVerificationResults.Count != 0)
            {
                flowEmagneticResult = Instance.FlowCircuitVerificationResults.ElementAt(0).Result;
                flowExicitationCircuitResult = Instance.FlowCircuitVerificationResults.ElementAt(1).Result;
                flowAceeISOResult = Instance.FlowCircuitVerificationResults.ElementAt(2).Result;
                flowTime = Instance.FlowCircuitVerificationResults.ElementAt(0).LastTime;
            }

            if (Instance.NoFlowCircuitVerificationResults.Count != 0)
            {
                noFlowEmagneticResult = Instance.NoFlowCircuitVerificationResults.ElementAt(0).Result;
                noFlowExicitationCircuitResult = Instance.NoFlowCircuitVerificationResults.ElementAt(1).Result;
                noFlowAceeISOResult = Instance.NoFlowCircuitVerificationResults.ElementAt(2).Result;
                noFlowTime = Instance.NoFlowCircuitVerificationResults.ElementAt(0).LastTime;
            }


            ret.Id = 4; //将id设定在4的位置, 其他位置作为enhance的验证结果插入
            ret.Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_Standard_Circuit;
            // Example: flow entries NG, Skip and Skip. They are not all equal and none is
            // Unexecuted, but one is NG, so the flow column becomes NG.
            ret.FlowResult = GetTotalResult(flowEmagneticResult, flowExicitationCircuitResult, flowAceeISOResult);
            ret.NoFlowResult = GetTotalResult(noFlowEmagneticResult, noFlowExicitationCircuitResult, noFlowAceeISOResult);
            // The total column stays Unexecuted whatever the two sides hold, and TotalLastTime
            // keeps its default.
            ret.TotalResult = VerificationResults.Unexecuted;
            ret.FlowLastTime = flowTime;
            ret.NoFlowLastTime = noFlowTime;
            return ret;
        }

        /// <summary>
        /// 
        /// device total
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetDeviceStatusTotalResult()
        {
            // Returns the stored object itself, not a copy, so a caller that changes it changes
            // this result.
            return LastDeviceStatusResult;
        }


        /// <summary>
        /// Get connect Total Result
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetConnectionStatusTotalResult()
        {
            // Id 8 is fixed. A new object is built, so callers can edit it without touching
            // LastConnectStatusResult.
            return new VerificationResult()
            {
                Id = 8,
                Name = Resources.Resources.Label_Standard_ConnectionStatus,
                Result = Instance.LastConnectStatusResult.Result,
                LastTime = Instance.LastConnectStatusResult.LastTime,
            };
        }

        /// <summary>
        /// Get indicator total
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetIndicatorStatusTotalResult()
        {
            VerificationResult ret = new VerificationResult();

            // Id 11 is fixed. Like the other totals, this one reads from Instance.
            ret.Id = 11;
            ret.Name = Resources.Resources.Label_Standard_IndicatorCheck;

            var lcdT = Instance.LcdDisplayResult.Result;
            var indT = Instance.LastIndicatorStatusResult.Result;
            // The two-argument rule treats both inputs alike, so the order does not matter.
            // Example: indicator Skip with LCD Unexecuted gives Unexecuted, because Unexecuted is
            // tested before NG and Skip.
            ret.Result = GetTotalResult(indT, lcdT);

            DateTime lcdDateTime = Instance.LcdDisplayResult.LastTime;
            DateTime indDateTime = Instance.LastIndicatorStatusResult.LastTime;
            // The row's time is the later of the LCD and indicator times, so it is
            // DateTime.MinValue only when neither has a time.
            ret.LastTime = GetLatestTime(lcdDateTime, indDateTime); ;
            return ret;
        }

        /// <summary>
        /// Same comparison as GetLastTime: the later of two times, or the second when they are
        /// equal.
        /// </summary>
        private DateTime GetLatestTime(DateTime lastTime1, DateTime lastTime2)
        {
            return lastTime1 > lastTime2 ? lastTime1 : lastTime2;
        }
        /// <summary>
        /// get physical appearance total
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetPhysicalAppearanceTotalResult()
        {
            VerificationResult ret = new VerificationResult();
            var ffs = Instance.PhysicalAppearenceFlowSensorResult.Result;
            var trs = Instance.PhysicalAppearenceTransmitterResult.Result;
            DateTime flowDateTime = Instance.PhysicalAppearenceFlowSensorResult.LastTime;
            DateTime tsfDateTime = Instance.PhysicalAppearenceTransmitterResult.LastTime;

            // Id 14 is fixed. Example: flow sensor Skip with transmitter NG gives NG under the
            // two-argument rule.
            ret.Id = 14;
            ret.Name = Resources.Resources.Label_Standard_PhysicalAppearance;
            ret.Result = GetTotalResult(ffs, trs);
            ret.LastTime = GetLatestTime(flowDateTime, tsfDateTime);
            return ret;
        }

        /// <summary>
        /// Get InsulationResistance
        /// </summary>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <param name="result3"></param>
        /// <returns></returns>
        public static VerificationResults GetInsResistanceTotalResult(VerificationResults result1, VerificationResults result2, VerificationResults result3)
        {
            // Precedence: all three equal returns that value; otherwise any NG gives NG, then any
            // Unexecuted gives Fail, then any Skip gives Skip. Example: (Skip, Unexecuted, Skip)
            // gives Fail, and (NG, Unexecuted, Skip) gives NG. NG outranks Unexecuted here, unlike
            // the general three-argument GetTotalResult.
            VerificationResults ret = VerificationResults.Unexecuted;
            if (result1 == result2 && result2 == result3 && result1 == result3)
            {
                ret = result1;
            }
            else if (result1 == VerificationResults.NG
                || result2 == VerificationResults.NG
                || result3 == VerificationResults.NG)
            {
                ret = VerificationResults.NG;
            }
            else if (result1 == VerificationResults.Unexecuted
                || result2 == VerificationResults.Unexecuted
                || result3 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Fail;
            }
            else if (result1 == VerificationResults.Skip
                || result2 == VerificationResults.Skip
                || result3 == VerificationResults.Skip)
            {
                ret = VerificationResults.Skip;
            }
            else
            {
                // Reached when the values differ and none is NG, Unexecuted or Skip.
                ret = VerificationResults.Unexecuted;
            }

            return ret;
        }

        /// <summary>
        /// Get Total Result
        /// </summary>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <param name="result3"></param>
        /// <returns></returns>
        public static VerificationResults GetTotalResult(VerificationResults result1, VerificationResults result2, VerificationResults result3)
        {
            // Precedence: all equal returns that value; otherwise any Unexecuted gives Unexecuted,
            // then any NG gives NG, then any Skip gives Skip. Example: (NG, Unexecuted, NG) gives
            // Unexecuted here, while GetInsResistanceTotalResult gives NG for the same inputs.
            VerificationResults ret = VerificationResults.Unexecuted;
            if (result1 == result2 && result2 == result3 && result1 == result3)
            {
                ret = result1;
            }
            else if (result1 == VerificationResults.Unexecuted
                || result2 == VerificationResults.Unexecuted
                || result3 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Unexecuted;
            }
            else if (result1 == VerificationResults.NG
                || result2 == VerificationResults.NG
                || result3 == VerificationResults.NG)
            {
                ret = VerificationResults.NG;
            }
            else if (result1 == VerificationResults.Skip
                || result2 == VerificationResults.Skip
                || result3 == VerificationResults.Skip)
            {
                ret = VerificationResults.Skip;
            }
            else
            {
                // Reached only when the three values differ and none is Unexecuted, NG or Skip,
                // for example Fail mixed with another value.
                ret = VerificationResults.Unexecuted;
            }

            return ret;
        }



        /// <summary>
        /// Get Total Result
        /// </summary>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <returns></returns>
        public static VerificationResults GetTotalResult(VerificationResults result1, VerificationResults result2)
        {
            // Two-value form of the same precedence: equal values return that value, then
            // Unexecuted, then NG, then Skip. Example: (Skip, NG) gives NG, and (Unexecuted, NG)
            // gives Unexecuted.
            VerificationResults ret = VerificationResults.Unexecuted;
            if (result1 == result2)
            {
                ret = result1;
            }
            else if (result1 == VerificationResults.Unexecuted
                || result2 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Unexecuted;
            }
            else if (result1 == VerificationResults.NG
                || result2 == VerificationResults.NG)
            {
                ret = VerificationResults.NG;
            }
            else if (result1 == VerificationResults.Skip
                || result2 == VerificationResults.Skip)
            {
                ret = VerificationResults.Skip;
            }
            else
            {
                ret = VerificationResults.Unexecuted;
            }

            return ret;
        }

        /// <summary>
        /// Get Total Result
        /// </summary>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <returns></returns>
        public static VerificationResults GetAOTotalResult(VerificationResults result1, VerificationResults result2)
        {
            // Precedence: equal values return that value; otherwise NG, then Unexecuted turned
            // into Fail, then Fail, then Skip. Example: (Unexecuted, Skip) gives Fail, and (Fail,
            // Skip) gives Fail.
            VerificationResults ret = VerificationResults.Unexecuted;
            if (result1 == result2)
            {
                ret = result1;
            }
            else if (result1 == VerificationResults.NG
                || result2 == VerificationResults.NG)
            {
                ret = VerificationResults.NG;
            }
            else if (result1 == VerificationResults.Unexecuted
                || result2 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Fail;
            }
            else if (result1 == VerificationResults.Fail
                || result2 == VerificationResults.Fail)
            {
                ret = VerificationResults.Fail;
            }
            else if (result1 == VerificationResults.Skip
                || result2 == VerificationResults.Skip)
            {
                ret = VerificationResults.Skip;
            }
            else
            {
                ret = VerificationResults.Unexecuted;
            }

            return ret;
        }

        /// <summary>
        /// Get Total Result
        /// </summary>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <returns></returns>
        public static VerificationResults GetPOTotalResult(VerificationResults result1, VerificationResults result2)
        {
            // Like GetAOTotalResult but without the Fail test, so (Fail, Skip) gives Skip here,
            // while (Unexecuted, Skip) still gives Fail.
            VerificationResults ret = VerificationResults.Unexecuted;
            if (result1 == result2)
            {
                ret = result1;
            }
            else if (result1 == VerificationResults.NG
                || result2 == VerificationResults.NG)
            {
                ret = VerificationResults.NG;
            }
            else if (result1 == VerificationResults.Unexecuted
                || result2 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Fail;
            }
            else if (result1 == VerificationResults.Skip
                || result2 == VerificationResults.Skip)
            {
                ret = VerificationResults.Skip;
            }
            else
            {
                ret = VerificationResults.Unexecuted;
            }

            return ret;
        }

        #endregion

        #endregion

        #region Enhanced Verification result

        #region Analog Output

        /// <summary>
        /// Verification result of analog output 1
        /// </summary>
        public AnalogOutputOverallResult AnalogOutput1VerificationResult
        {
            // The setter accepts any object. GetAnalogOutputToatalResult reads Results without a
            // null check, so the replacement must carry a list.
            get { return analogOutput1VerificationResult; }
            set { analogOutput1VerificationResult = value; }
        }

        /// <summary>
        /// Verification result of analog output 2
        /// </summary>
        public AnalogOutputOverallResult AnalogOutput2VerificationResult
        {
            get { return analogOutput2VerificationResult; }
            set { analogOutput2VerificationResult = value; }
        }

        /// <summary>
        /// Get The Total Analog Output Result
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetAnalogOutputToatalResult()
        {
            VerificationResult result = new VerificationResult();

            result.Name = Resources.Resources.Label_Enhanced_AO;
            result.Result = VerificationResults.Unexecuted;
            result.LastTime = DateTime.MinValue;
            // An output counts only when its validity flag is set and its list is non-empty. A
            // counted list needs at least three entries, because positions 0 to 2 are read.
            if (IsIOTypeAO1Valid && AnalogOutput1VerificationResult.Results.Count != 0
                && IsIOTypeAO2Valid && AnalogOutput2VerificationResult.Results.Count != 0)
            {
                // Each output is folded over its three points with GerAO1OrAO2Result, and the two
                // outcomes are then joined with GetAOTotalResult. Example: AO1 points all Skip
                // give Skip, AO2 (NG, Skip, Skip) gives NG, and the total is NG.
                VerificationResults ao1r4 = GerAO1OrAO2Result(
                                                            AnalogOutput1VerificationResult.Results.ElementAt(0).Result,
                                                            AnalogOutput1VerificationResult.Results.ElementAt(1).Result,
                                                            AnalogOutput1VerificationResult.Results.ElementAt(2).Result
                                                            );
                VerificationResults ao2r4 = GerAO1OrAO2Result(
                                                            AnalogOutput2VerificationResult.Results.ElementAt(0).Result,
                                                            AnalogOutput2VerificationResult.Results.ElementAt(1).Result,
                                                            AnalogOutput2VerificationResult.Results.ElementAt(2).Result
                                                            );
                result.Result = GetAOTotalResult(ao1r4, ao2r4);
                // The time is the latest over every item of both outputs.
                result.LastTime = GetAOLatestTime();
            }
            else if (IsIOTypeAO1Valid && AnalogOutput1VerificationResult.Results.Count != 0)
            {
                result.Result = GerAO1OrAO2Result(
                                AnalogOutput1VerificationResult.Results.ElementAt(0).Result,
                                AnalogOutput1VerificationResult.Results.ElementAt(1).Result,
                                AnalogOutput1VerificationResult.Results.ElementAt(2).Result
                                ); ;
                // The time is the latest over the AO1 items, including any beyond the three that
                // are judged.
                result.LastTime = GetLastTime(AnalogOutput1VerificationResult.Results);
            }
            else if (IsIOTypeAO2Valid && AnalogOutput2VerificationResult.Results.Count != 0)
            {
                result.Result = GerAO1OrAO2Result(
                                AnalogOutput2VerificationResult.Results.ElementAt(0).Result,
                                AnalogOutput2VerificationResult.Results.ElementAt(1).Result,
                                AnalogOutput2VerificationResult.Results.ElementAt(2).Result
                                ); ;
                result.LastTime = GetLastTime(AnalogOutput2VerificationResult.Results);
            }
            else
            {
                // Neither output counts, so the row keeps Unexecuted and DateTime.MinValue, as it
                // was initialized.
                result.Result = VerificationResults.Unexecuted;
                result.LastTime = DateTime.MinValue;
            }


            return result;
        }


        private DateTime GetAOLatestTime()
        {
            DateTime ao1 = GetLastTime(AnalogOutput1VerificationResult.Results);
            DateTime ao2 = GetLastTime(AnalogOutput2VerificationResult.Results);
            return ao1 > ao2 ? ao1 : ao2;
        }

        /// <summary>
        /// The latest LastTime in the list. An empty list, or items that were never timed, give
        /// DateTime.MinValue.
        /// </summary>
        private DateTime GetLastTime(List<AnalogOutputItemResult> results)
        {
            var ret = DateTime.MinValue;
            foreach (var item in results)
            {
                if (item.LastTime > ret)
                {
                    ret = item.LastTime;
                }
            }

            return ret;
        }

        /// <summary>
        /// Get The AO Result
        /// </summary>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <param name="result3"></param>
        /// <returns></returns>
        public static VerificationResults GerAO1OrAO2Result(VerificationResults result1, VerificationResults result2, VerificationResults result3)
        {
            // Precedence: all equal returns that value; otherwise any Unexecuted gives Fail, then
            // any NG gives NG, and every other mixture gives Skip. Example: (Unexecuted, Skip,
            // Skip) gives Fail, (NG, Skip, Skip) gives NG, and (Fail, Skip, Skip) gives Skip.
            VerificationResults ret = VerificationResults.Unexecuted;
            if (result1 == result2 && result2 == result3)
            {
                ret = result1;
            }
            else if (result1 == VerificationResults.Unexecuted
                        && result2 == VerificationResults.Unexecuted
                        && result3 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Unexecuted;
            }
            else if (result1 == VerificationResults.Unexecuted
                || result2 == VerificationResults.Unexecuted
                || result3 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Fail;
            }
            else if (result1 == VerificationResults.NG
                || result2 == VerificationResults.NG
                || result3 == VerificationResults.NG)
            {
                ret = VerificationResults.NG;
            }
            else
            {
                // Reached for any mixture with no Unexecuted and no NG, whatever other values it
                // holds.
                ret = VerificationResults.Skip;
            }

            return ret;
        }

        #endregion

        #region Analog Input

        /// <summary>
        /// Verification result of analog input
        /// </summary>
        public AnalogInputOverallResult AnalogInputVerificationResult
        {
            // The total method reads Result.Result and Result.LastTime, so the object and its item
            // must both be non-null.
            get { return analogInputVerificationResult; }
            set { analogInputVerificationResult = value; }
        }

        /// <summary>
        /// Get Total the Analog Input Result
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetAnalogInputToatalResult()
        {
            // Copies the single analog input item's outcome and time into a new labelled row, with
            // no folding.
            return new VerificationResult()
            {
                Name = Resources.Resources.Label_Enhanced_AI,
                Result = AnalogInputVerificationResult.Result.Result,
                LastTime = AnalogInputVerificationResult.Result.LastTime
            };
        }

        #endregion

        #region Pulse Output

        /// <summary>
        /// Verification result of pulse output 1
        /// </summary>
        public PulseOutputOverallResult PulseOutput1VerificationResult
        {
            get { return pulseOutput1VerificationResult; }
            set { pulseOutput1VerificationResult = value; }
        }

        /// <summary>
        /// Verification result of pulse output 2
        /// </summary>
        public PulseOutputOverallResult PulseOutput2VerificationResult
        {
            get { return pulseOutput2VerificationResult; }
            set { pulseOutput2VerificationResult = value; }
        }

        /// <summary>
        /// Get The Total Pulse Output Result
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetPulseOutputToatalResult()
        {
            VerificationResult result = new VerificationResult();
            result.Name = Resources.Resources.Label_Enhanced_PO;
            result.Result = VerificationResults.Unexecuted;
            result.LastTime = DateTime.MinValue;

            // The validity flags, not the stored contents, decide which pulse outputs count. With
            // neither flag set, the row stays Unexecuted at DateTime.MinValue.
            if (PulseOutput1Valid && PulseOutput2Valid)
            {
                result.Result = GetPOTotalResult(PulseOutput1VerificationResult.Result.Result,
                                PulseOutput2VerificationResult.Result.Result);
                // Both outputs count: the outcomes are joined with GetPOTotalResult, and the later
                // of the two times is used.
                result.LastTime = GetPOLatestTime();
            }
            else if (PulseOutput1Valid)
            {
                // Only the first output counts, so its outcome and time are copied unchanged.
                result.Result = PulseOutput1VerificationResult.Result.Result;
                result.LastTime = PulseOutput1VerificationResult.Result.LastTime;
            }
            else if (PulseOutput2Valid)
            {
                result.Result = PulseOutput2VerificationResult.Result.Result;
                result.LastTime = PulseOutput2VerificationResult.Result.LastTime;
            }
            return result;
        }

        private DateTime GetPOLatestTime()
        {
            DateTime po1 = PulseOutput1VerificationResult.Result.LastTime;
            DateTime po2 = PulseOutput2VerificationResult.Result.LastTime;
            return po1 > po2 ? po1 : po2;
        }
        #endregion

        #region Insulation Resistance

        /// <summary>
        /// Verification result of insulation resistance EXC
        /// </summary>
        public InsResistanceItemResult InsResistanceEXCVerificationResult
        {
            // The three insulation items are always folded together in
            // GetInsResistanceToatalResult. None of them may be null.
            get { return insResistanceEXCVerificationResult; }
            set { insResistanceEXCVerificationResult = value; }
        }

        /// <summary>
        /// Verification result of insulation resistance A B
        /// </summary>
        public InsResistanceItemResult InsResistanceACVerificationResult
        {
            get { return insResistanceACVerificationResult; }
            set { insResistanceACVerificationResult = value; }
        }

        /// <summary>
        /// Verification result of insulation resistance B C
        /// </summary>
        public InsResistanceItemResult InsResistanceBCVerificationResult
        {
            get { return insResistanceBCVerificationResult; }
            set { insResistanceBCVerificationResult = value; }
        }

        /// <summary>
        /// Get The Total Insulation Resistance Result
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetInsResistanceToatalResult()
        {
            // Folds the three insulation items with the insulation rule, under which NG outranks
            // Unexecuted. The row's time is the latest of the three.
            return new VerificationResult()
            {
                Name = Resources.Resources.Label_Enhanced_InsulationResistance,
                Result = GetInsResistanceTotalResult(
                            InsResistanceEXCVerificationResult.Result,
                            InsResistanceACVerificationResult.Result,
                            InsResistanceBCVerificationResult.Result),
                LastTime = GetInsResistanceLatestTime()
            };
        }

        private DateTime GetInsResistanceLatestTime()
        {
            DateTime excLastTime = InsResistanceEXCVerificationResult.LastTime;
            DateTime ACLastTime = InsResistanceACVerificationResult.LastTime;
            DateTime BCLastTime = InsResistanceBCVerificationResult.LastTime;

            // The maximum of three times in two steps: first the later of the first two, then the
            // later of that and the third.
            DateTime data1LastTime = excLastTime > ACLastTime ? excLastTime : ACLastTime;
            return data1LastTime > BCLastTime ? data1LastTime : BCLastTime;
        }
        #endregion

        #region Transmitter

        /// <summary>
        /// Verification result of transmitter 1
        /// </summary>
        public TransmitterVerificationResult Transmitter1VerificationResult
        {
            get { return transmitter1VerificationResult; }
            set { transmitter1VerificationResult = value; }
        }

        /// <summary>
        /// Get The Total Output Transmitter Result
        /// </summary>
        /// <returns></returns>
        public VerificationResult GetTransmitterToatalResult()
        {
            VerificationResult result = new VerificationResult();
            result.Name = Resources.Resources.Label_Enhanced_Transmitter;
            result.Result = VerificationResults.Unexecuted;
            result.LastTime = DateTime.MinValue;
            // A non-empty list must have at least five entries, because positions 0 to 4 are read.
            // An empty list leaves the row Unexecuted at DateTime.MinValue.
            if (Transmitter1VerificationResult.Results.Count != 0)
            {
                result.Result = GetTransmitter1Or2Result(
                            Transmitter1VerificationResult.Results.ElementAt(0).Result,
                            Transmitter1VerificationResult.Results.ElementAt(1).Result,
                            Transmitter1VerificationResult.Results.ElementAt(2).Result,
                            Transmitter1VerificationResult.Results.ElementAt(3).Result,
                            Transmitter1VerificationResult.Results.ElementAt(4).Result
                            );

                // The transmitter items are AnalogOutputItemResult, so the same latest-time helper
                // as the analog outputs applies.
                result.LastTime = GetLastTime(Transmitter1VerificationResult.Results);
            }

            return result;
        }

        /// <summary>
        /// Get Transmitter1 or 2 Result
        /// </summary>
        /// <param name="result1"></param>
        /// <param name="result2"></param>
        /// <param name="result3"></param>
        /// <param name="result4"></param>
        /// <param name="result5"></param>
        /// <returns></returns>
        public static VerificationResults GetTransmitter1Or2Result(VerificationResults result1,
            VerificationResults result2, VerificationResults result3,
            VerificationResults result4, VerificationResults result5)
        {
            // The same precedence as GerAO1OrAO2Result, stretched to five values: all equal, then
            // Unexecuted turned into Fail, then NG, then Skip. Example: four Unexecuted and one
            // Skip give Fail. Five Unexecuted give Unexecuted through the first test.
            VerificationResults ret = VerificationResults.Unexecuted;
            if (result1 == result2 && result2 == result3 && result3 == result4 && result4 == result5)
            {
                ret = result1;
            }
            else if (result1 == VerificationResults.Unexecuted
                        && result2 == VerificationResults.Unexecuted
                        && result3 == VerificationResults.Unexecuted
                        && result4 == VerificationResults.Unexecuted
                        && result5 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Unexecuted;
            }
            else if (result1 == VerificationResults.Unexecuted
                || result2 == VerificationResults.Unexecuted
                || result3 == VerificationResults.Unexecuted
                || result4 == VerificationResults.Unexecuted
                || result5 == VerificationResults.Unexecuted)
            {
                ret = VerificationResults.Fail;
            }
            else if (result1 == VerificationResults.NG
                || result2 == VerificationResults.NG
                || result3 == VerificationResults.NG
                || result4 == VerificationResults.NG
                || result5 == VerificationResults.NG)
            {
                ret = VerificationResults.NG;
            }
            else if (result1 == VerificationResults.Skip
                || result2 == VerificationResults.Skip
                || result3 == VerificationResults.Skip
                || result4 == VerificationResults.Skip
                || result5 == VerificationResults.Skip)
            {
                ret = VerificationResults.Skip;
            }
            else
            {
                ret = VerificationResults.Unexecuted;
            }

            return ret;
        }

        #endregion

        #region EnhancedVerification IO Type Check

        /// <summary>
        /// The type fields all start at None until the device's IO configuration is read into them.
        /// </summary>
        private EnhancedVerificationTypeValid analogInputType
            = EnhancedVerificationTypeValid.None;

        /// <summary>
        /// Analog input valid value
        /// 
        /// 1: analog normal, 2: analog special, 3: analog ate normal, 4: analog ate special
        /// </summary>
        public EnhancedVerificationTypeValid AnalogInputType
        {
            get { return analogInputType; }
            set { analogInputType = value; }
        }


        private EnhancedVerificationTypeValid analogOutput1Type
            = EnhancedVerificationTypeValid.None;

        /// <summary>
        /// Analog output1 valid value
        /// 
        /// 1: analog normal, 2: analog special, 3: analog ate normal, 4: analog ate special
        /// </summary>
        public EnhancedVerificationTypeValid AnalogOutput1Type
        {
            get { return analogOutput1Type; }
            set { analogOutput1Type = value; }
        }

        private EnhancedVerificationTypeValid analogOutput2Type
            = EnhancedVerificationTypeValid.None;

        /// <summary>
        /// Analog output2 valid value
        /// 
        /// 1: analog normal, 2: analog special, 3: analog ate normal, 4: analog ate special
        /// </summary>
        public EnhancedVerificationTypeValid AnalogOutput2Type
        {
            get { return analogOutput2Type; }
            set { analogOutput2Type = value; }
        }


        private EnhancedVerificationTypeValid pulseOutput1Type
            = EnhancedVerificationTypeValid.None;

        /// <summary>
        /// Pulse output1 valid value
        /// </summary>
        public EnhancedVerificationTypeValid PulseOutput1Type
        {
            get { return pulseOutput1Type; }
            set { pulseOutput1Type = value; }
        }


        private EnhancedVerificationTypeValid pulseOutput2Type
            = EnhancedVerificationTypeValid.None;

        /// <summary>
        /// Pulse output2 valid value
        /// </summary>
        public EnhancedVerificationTypeValid PulseOutput2Type
        {
            get { return pulseOutput2Type; }
            set { pulseOutput2Type = value; }
        }
        #endregion

        #region EnhancedVerification Validation Check

        /// <summary>
        /// Starts false for a new result.
        /// </summary>
        private bool isDisplayIntalled;

        /// <summary>
        /// Displayer installed?
        /// </summary>
        public bool IsDisplayIntalled
        {
            get { return isDisplayIntalled; }
            set { isDisplayIntalled = value; }
        }


        private bool isIOTypeAOValid = false;

        /// <summary>
        /// 非ENHANCED 机种
        /// </summary>
        public bool IsIOTypeAOValid
        {
            get { return isIOTypeAOValid; }
            set { isIOTypeAOValid = value; }
        }


        private bool isIOTypeAIValid = false;

        /// <summary>
        /// some AI messages valid?
        /// </summary>
        public bool IsIOTypeAIValid
        {
            get { return isIOTypeAIValid; }
            set { isIOTypeAIValid = value; }
        }


        private bool isIOTypePlsValid = false;

        /// <summary>
        /// some Pls messages valid?
        /// </summary>
        public bool IsIOTypePlsValid
        {
            get { return isIOTypePlsValid; }
            set { isIOTypePlsValid = value; }
        }


        /// <summary>
        /// The AO1 and AO2 flags decide, together with a non-empty list, whether each analog output
        /// counts in GetAnalogOutputToatalResult.
        /// </summary>
        private bool isIOTypeAO1Valid = false;

        /// <summary>
        /// some AO1 messages valid?
        /// </summary>
        public bool IsIOTypeAO1Valid
        {
            get { return isIOTypeAO1Valid; }
            set { isIOTypeAO1Valid = value; }
        }


        private bool isIOTypeAO2Valid = false;

        /// <summary>
        /// some AO2 messages valid?
        /// </summary>
        public bool IsIOTypeAO2Valid
        {
            get { return isIOTypeAO2Valid; }
            set { isIOTypeAO2Valid = value; }
        }


        /// <summary>
        /// The pulse output flags decide which outputs GetPulseOutputToatalResult combines. Both
        /// start false.
        /// </summary>
        private bool pulseOutput1Valid = false;

        /// <summary>
        /// PO type whether valid according to type configuration item
        /// 
        /// </summary>
        public bool PulseOutput1Valid
        {
            get { return pulseOutput1Valid; }
            set { pulseOutput1Valid = value; }
        }


        private bool pulseOutput2Valid = false;

        /// <summary>
        /// PO type whether valid according to type configuration item
        /// 
        /// </summary>
        public bool PulseOutput2Valid
        {
            get { return pulseOutput2Valid; }
            set { pulseOutput2Valid = value; }
        }

        #endregion

        #region Analog Output

        /// <summary>
        /// Three default points at 4, 12 and 20 mA, all Unexecuted with LastTime left at
        /// DateTime.MinValue. The order matters, because the totals read positions 0 to 2.
        /// </summary>
        private AnalogOutputOverallResult analogOutput1VerificationResult
            = new AnalogOutputOverallResult()
        {
            IsNA = false,
            Results = new List<AnalogOutputItemResult>()
            {
                new AnalogOutputItemResult()
                {
                    Name = Resources.Resources.AO_Result_Name_4mA,
                    SettingValue = 4,//[mA]
                    Result = VerificationResults.Unexecuted
                },
                new AnalogOutputItemResult()
                {
                    Name = Resources.Resources.AO_Result_Name_12mA,
                    SettingValue =12,
                    Result = VerificationResults.Unexecuted
                },
                new AnalogOutputItemResult()
                {
                    Name = Resources.Resources.AO_Result_Name_20mA,
                    SettingValue =20,
                    Result = VerificationResults.Unexecuted
                },
            }
        };

        /// <summary>
        /// A separate object with the same three points, so changes to AO2 never show in AO1.
        /// </summary>
        private AnalogOutputOverallResult analogOutput2VerificationResult
         = new AnalogOutputOverallResult()
         {
             IsNA = false,
             Results = new List<AnalogOutputItemResult>()
            {
                new AnalogOutputItemResult()
                {
                    Name = Resources.Resources.AO_Result_Name_4mA,
                    SettingValue = 4,
                    Result = VerificationResults.Unexecuted
                },
                new AnalogOutputItemResult()
                {
                    Name = Resources.Resources.AO_Result_Name_12mA,
                    SettingValue =12,
                    Result = VerificationResults.Unexecuted
                },
                new AnalogOutputItemResult()
                {
                    Name = Resources.Resources.AO_Result_Name_20mA,
                    SettingValue =20,
                    Result = VerificationResults.Unexecuted
                },
            }
         };
        #endregion

        #region Analog input

        /// <summary>
        /// A single item with setting 0, Unexecuted and DateTime.MinValue, so the analog input
        /// total shows Unexecuted until a measurement is stored.
        /// </summary>
        private AnalogInputOverallResult analogInputVerificationResult
            =
            new AnalogInputOverallResult()
            {
                IsNA = false,
                Result =
    new AnalogInputItemResult()
    {
        Name = Resources.Resources.Label_Enhanced_AI,
        SettingValue = 0f,//[mA]
        Result = VerificationResults.Unexecuted,
        LastTime = DateTime.MinValue
    }
            };
        #endregion

        #region Pulse Output

        /// <summary>
        /// A pulse output holds one AnalogOutputItemResult, which starts as Unexecuted at
        /// DateTime.MinValue.
        /// </summary>
        private PulseOutputOverallResult pulseOutput1VerificationResult
            =
            new PulseOutputOverallResult()
            {
                IsNA = false,
                Result =
new AnalogOutputItemResult()
{
    Name = Resources.Resources.PO_Result_Name_2pps,
    Result = VerificationResults.Unexecuted,
    LastTime = DateTime.MinValue
}
            };


        /// <summary>
        /// A separate default object for the second pulse output, with the same content as the
        /// first.
        /// </summary>
        private PulseOutputOverallResult pulseOutput2VerificationResult
            =
            new PulseOutputOverallResult()
            {
                IsNA = false,
                Result =
new AnalogOutputItemResult()
{
    Name = Resources.Resources.PO_Result_Name_2pps,
    Result = VerificationResults.Unexecuted,
    LastTime = DateTime.MinValue
}
            };
        #endregion

        #region Insulation Resistance

        /// <summary>
        /// All three insulation items start as Unexecuted, so the all-equal branch makes their
        /// total Unexecuted before any test runs.
        /// </summary>
        private InsResistanceItemResult insResistanceEXCVerificationResult
            = new InsResistanceItemResult()
            {
                Type = ResistanceTypes.EXCIAWU,
                Result = VerificationResults.Unexecuted,
                LastTime = DateTime.MinValue
            };


        private InsResistanceItemResult insResistanceACVerificationResult
            = new InsResistanceItemResult()
        {
            Type = ResistanceTypes.A_B,
            Result = VerificationResults.Unexecuted,
            LastTime = DateTime.MinValue
        };


        private InsResistanceItemResult insResistanceBCVerificationResult
            = new InsResistanceItemResult()
            {
                Type = ResistanceTypes.B_C,
                Result = VerificationResults.Unexecuted,
                LastTime = DateTime.MinValue
            };
        #endregion

        #region Transmitter

        /// <summary>
        /// Five default points at 0, 25, 50, 75 and 100 percent, matching the five positions
        /// GetTransmitterToatalResult reads. Their LastTime stays DateTime.MinValue until set.
        /// </summary>
        private TransmitterVerificationResult transmitter1VerificationResult
            = new TransmitterVerificationResult()
            {
                SpanValue = 0,
                Results = new List<AnalogOutputItemResult>()
                {
                        new AnalogOutputItemResult()
                        {
                            Name = Resources.Resources.Tramsmitter_Result_Name_0,
                            SettingValue =0,//[%]
                            Result = VerificationResults.Unexecuted
                        },
                        new AnalogOutputItemResult()
                        {
                            Name = Resources.Resources.Tramsmitter_Result_Name_25,
                            SettingValue =25,
                            Result = VerificationResults.Unexecuted
                        },
                        new AnalogOutputItemResult()
                        {
                            Name = Resources.Resources.Tramsmitter_Result_Name_50,
                            SettingValue =50,
                            Result = VerificationResults.Unexecuted
                        },
                        new AnalogOutputItemResult()
                        {
                            Name = Resources.Resources.Tramsmitter_Result_Name_75,
                            SettingValue =75,
                            Result = VerificationResults.Unexecuted
                        },
                        new AnalogOutputItemResult()
                        {
                            Name = Resources.Resources.Tramsmitter_Result_Name_100,
                            SettingValue =100,
                            Result = VerificationResults.Unexecuted
                        },
                }
            };
        #endregion

        #region ETC

        /// <summary>
        /// Undefined until a transmitter type is assigned.
        /// </summary>
        private EnumTransmitterType transmitterType = EnumTransmitterType.Undefined;

        /// <summary>
        /// Type of Transmitter
        /// </summary>
        public EnumTransmitterType TransmitterType
        {
            get { return transmitterType; }
            set { transmitterType = value; }
        }




        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string inputOutputTerminalMessage = string.Empty;

        /// <summary>
        /// Input output terminal message
        /// </summary>
        public string InputOutputTerminalMessage
        {
            get { return inputOutputTerminalMessage; }
            set { inputOutputTerminalMessage = value; }
        }

        /// <summary>
        /// Starts empty. A loaded result carries the saved path.
        /// </summary>
        private string rollBackFilePath = "";

        /// <summary>
        /// Roll Back File Path
        /// </summary>
        public string RollBackFilePath
        {
            get { return rollBackFilePath; }
            set { rollBackFilePath = value; }
        }

        /// <summary>
        /// Each new object draws a fresh GUID. BinaryFormatter does not run field initializers when
        /// it rebuilds an object, so a loaded result keeps the GUID that was saved with it.
        /// </summary>
        private Guid saveDataGUID = Guid.NewGuid();
        /// <summary>
        /// Save Data GUID
        /// </summary>
        public Guid SaveDataGUID
        {
            get { return saveDataGUID; }
            set { saveDataGUID = value; }
        }

        /// <summary>
        /// Starts false and is set by whoever initializes the run.
        /// </summary>
        private bool isInitializeSuccessed = false;

        /// <summary>
        /// Is the initialize successed
        /// 
        /// true : Yes
        /// false : No
        /// </summary>
        public bool IsInitializeSuccessed
        {
            get { return isInitializeSuccessed; }
            set { isInitializeSuccessed = value; }
        }

        /// <summary>
        /// Starts false for a new result.
        /// </summary>
        private bool isDataTamperProof = false;

        /// <summary>
        /// Is the data tamper proof
        /// 
        /// true : Yes
        /// false : No
        /// </summary>
        public bool IsDataTamperProof
        {
            get { return isDataTamperProof; }
            set { isDataTamperProof = value; }
        }

        /// <summary>
        /// OptionalField lets saved data that lacks this field still load. The field is then left
        /// null, so readers of DeviceInfo must allow for null.
        /// </summary>
        [OptionalField]
        private Welbetor.IA.Device.AdvFunc.Datatypes.DeviceInfo deviceInfo;

        /// <summary>
        /// The device the result was made for; saved with the result
        /// </summary>
        public Welbetor.IA.Device.AdvFunc.Datatypes.DeviceInfo DeviceInfo
        {
            get { return deviceInfo; }
            set { deviceInfo = value; }
        }

        /// <summary>
        /// Saved data without this field loads with false. The initializer is not run during
        /// deserialization, but its value is also false.
        /// </summary>
        [OptionalField]
        private bool isDeviceVarificationValid = false;

        /// <summary>
        /// Is the verification function ordered for the device (VF order flag)
        /// 
        /// true : Yes
        /// false : No
        /// </summary>
        public bool IsDeviceVarificationValid
        {
            get { return isDeviceVarificationValid; }
            set { isDeviceVarificationValid = value; }
        }

        #endregion



        #endregion
    }
}
