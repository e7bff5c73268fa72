/*
 * Holds the parameter definitions and lookup lists for one service page of a device variable
 * table. Four definition lists give each parameter's value type, byte size, access rights and
 * display form, and Initialize passes each list to the inherited LoadCommonVariables. Label lists
 * repeat the definition names in groups. The Variable properties hand those labels to the
 * inherited FindVariables or FindVariable on first read and cache what comes back.
 * PossibleWriteFailedVariables instead searches the inherited Variables collection by name, and
 * stays null until that collection exists.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;
using System;
using System.Collections.Generic;

namespace QualeNor.Service.DYF.Model
{
    /// <summary>
    /// Extends VariablesTable, which supplies LoadCommonVariables, FindVariables, FindVariable and
    /// Variables; this class adds only the definitions and the grouping of names.
    /// </summary>
    public class DYFRev3Service1Variables : VariablesTable
    {
        /// <summary>
        /// Registers the definition lists in a fixed order: signal processing control, signal
        /// processing data, latch, then sensor data. Reading each property here also builds that
        /// list. ServiceWriteEnbaleParamInfo and the label lists are not passed to
        /// LoadCommonVariables. Because the method is virtual, a derived class may replace or
        /// extend this sequence.
        /// </summary>
        public virtual void Initialize()
		{
            LoadCommonVariables(SignalProcessingControlDefine);
            LoadCommonVariables(SignalProcessingDataDefine);
            LoadCommonVariables(SensorDataLatchDefine);
            LoadCommonVariables(SensorDataDefine);
        }

        /// <summary>
        /// Backing field for the lazily built control definitions; it stays null until the getter
        /// first runs.
        /// </summary>
        private List<ParameterInfo> signalProcessingControlDefine;
        public List<ParameterInfo> SignalProcessingControlDefine
        {
            get
			{
                // The list is built on the first read and reused afterwards. Every caller,
                // Initialize included, gets the same list instance, so any change made to it is
                // seen by all of them.
                if (null == signalProcessingControlDefine)
                {
                    // Eight read-write entries. The byte count follows the value type:
                    // VALTYPE_BYTE uses 1 and VALTYPE_SINGLE uses 4. The two DISPLAYTYPE_ENUM
                    // entries carry their choices inline as byte values that start at 1, not 0.
                    // TLA mode sets NeedReadEnumItems to false, while Maxband mode leaves it at
                    // its default. SignalProcessingControlLabelInfoList and
                    // possibleWriteFailedVariablesNames repeat these names as literal text, so
                    // renaming an entry here means repeating the rename there.
                    signalProcessingControlDefine = new List<ParameterInfo>()
                    {
                        new ParameterInfo(-1, "TLA mode", "TB", "TEST_3", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_ENUM){ NeedReadEnumItems = false, EnumList = new List<EnumInfo>(){new EnumInfo("Fix", (byte)1), new EnumInfo("Tracking", (byte)2) } },
                        new ParameterInfo(-1, "TP2 gain", "TB", "TEST_4", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE),

                        new ParameterInfo(-1, "Rate limit", "TB", "TEST_5", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "sec", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Maxband mode", "TB", "TEST_62", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_ENUM){ EnumList = new List<EnumInfo>(){ new EnumInfo("Hard only", (byte)1), new EnumInfo("Soft & Hard", (byte)2)} },

                        new ParameterInfo(-1, "Transient", "TB", "TEST_6", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "High vibration", "TB", "TEST_7", "", TValueType.VALTYPE_BYTE, 1, false, "", "sec", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Clogging", "TB", "TEST_8", "", TValueType.VALTYPE_BYTE, 1, false, "", "sec", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Fluctuating", "TB", "TEST_9", "", TValueType.VALTYPE_BYTE, 1, false, "", "%", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE),
                    };
                }
                return signalProcessingControlDefine;
            }
		}

        private List<ParameterInfo> signalProcessingDataDefine;
        public List<ParameterInfo> SignalProcessingDataDefine
		{
            get
			{
                if (null == signalProcessingDataDefine)
                {
                    // Two read-only single-precision entries, built once in the same way as the
                    // control list. SignalProcessingData reaches them through
                    // signalProcessingDataLabelInfoList.
                    signalProcessingDataDefine = new List<ParameterInfo>()
                    {
                        new ParameterInfo(-1, "X1", "TB", "TEST_65", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "X2", "TB", "TEST_66", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                    };
				}
                return signalProcessingDataDefine;
            }
		}

        private List<ParameterInfo> sensorDataLatchDefine;
        public List<ParameterInfo> SensorDataLatchDefine
        {
            get
            {
                if (null == sensorDataLatchDefine)
                {
                    // A single read-write enum entry whose choices are the byte values 1, 2 and 3.
                    // Like TLA mode, it sets NeedReadEnumItems to false. Initialize gets it as a
                    // one-element list, while SensorDataLatch resolves it as a single Variable
                    // through SensorDataLatchLabelInfo.
                    sensorDataLatchDefine = new List<ParameterInfo>()
                    {
                        new ParameterInfo(-1, "Amp latch", "TB", "TEST_10", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_ENUM){ NeedReadEnumItems = false, EnumList = new List<EnumInfo>(){new EnumInfo("Not execute", (byte)1), new EnumInfo("Execute", (byte)2), new EnumInfo("Error read", (byte)3)} },
                    };
                }
                return sensorDataLatchDefine;
            }
        }

        private List<ParameterInfo> sensorDataDefine;

        public List<ParameterInfo> SensorDataDefine
        {
            get
            {
                if (null == sensorDataDefine)
                {
                    // All 35 entries are read-only. The first six and the last two use -1 as the
                    // leading number and an empty fifth argument; SensorDataLabelInfoList and
                    // BandSensorDataLabelInfoList group them. The middle 27 form nine triples, one
                    // for each code from TEST_17 to TEST_25. The three entries of a triple share
                    // one code and take leading numbers 0, 1, 2 with fifth arguments empty, "2"
                    // and "3". For example, +3AmpB is the second entry of the TEST_20 triple.
                    // AmpSensorDataLabelInfoList lists these 27 names in the same order.
                    sensorDataDefine = new List<ParameterInfo>()
                    {
                        new ParameterInfo(-1, "Vortex frequency", "TB", "TEST_11", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "Hz", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Max band", "TB", "TEST_12", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Noise ratio", "TB", "TEST_13", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "NB cal band", "TB", "TEST_14", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "NB cal band 2", "TB", "TEST_15", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Basic band", "TB", "TEST_16", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),

                        new ParameterInfo(0, "+0AmpA", "TB", "TEST_17", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+0AmpB", "TB", "TEST_17", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+0AmpC", "TB", "TEST_17", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+1AmpA", "TB", "TEST_18", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+1AmpB", "TB", "TEST_18", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+1AmpC", "TB", "TEST_18", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+2AmpA", "TB", "TEST_19", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+2AmpB", "TB", "TEST_19", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+2AmpC", "TB", "TEST_19", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+3AmpA", "TB", "TEST_20", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+3AmpB", "TB", "TEST_20", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+3AmpC", "TB", "TEST_20", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+4AmpA", "TB", "TEST_21", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+4AmpB", "TB", "TEST_21", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+4AmpC", "TB", "TEST_21", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+5AmpA", "TB", "TEST_22", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+5AmpB", "TB", "TEST_22", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+5AmpC", "TB", "TEST_22", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+6AmpA", "TB", "TEST_23", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+6AmpB", "TB", "TEST_23", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+6AmpC", "TB", "TEST_23", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+7AmpA", "TB", "TEST_24", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+7AmpB", "TB", "TEST_24", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+7AmpC", "TB", "TEST_24", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "+8AmpA", "TB", "TEST_25", "", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "+8AmpB", "TB", "TEST_25", "2", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "+8AmpC", "TB", "TEST_25", "3", TValueType.VALTYPE_SINGLE, 4, false, ":G", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),

                        new ParameterInfo(-1, "HW set band", "TB", "TEST_63", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "SW set band", "TB", "TEST_64", "", TValueType.VALTYPE_BYTE, 1, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                    };
                }
                return sensorDataDefine;
            }
        }

        private ParameterInfo serviceWriteEnbaleParamInfo;
        public ParameterInfo ServiceWriteEnbaleParamInfo
        {
            get
            {
                if (null == serviceWriteEnbaleParamInfo)
                {
                    // A single read-write 16-bit parameter (2 bytes), created on first read and
                    // then kept. Unlike the definition lists, it is not passed to
                    // LoadCommonVariables by Initialize.
                    serviceWriteEnbaleParamInfo = new ParameterInfo(-1, "", "TB", "TEST_1", "", TValueType.VALTYPE_UINT16, 2, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE);
                }
                return serviceWriteEnbaleParamInfo;
            }
        }

        /// <summary>
        /// Built anew on every read, so each caller gets a separate list. Each label repeats one
        /// name from SignalProcessingControlDefine in the same order, with the same text in both
        /// arguments.
        /// </summary>
        public List<LabelInfo> SignalProcessingControlLabelInfoList
        {
            get
            {
                return new List<LabelInfo>()
                {
                    new LabelInfo("TLA mode", "TLA mode"),
                    new LabelInfo("TP2 gain", "TP2 gain"),
                    new LabelInfo("Rate limit", "Rate limit"),
                    new LabelInfo("Maxband mode", "Maxband mode"),
                    new LabelInfo("Transient", "Transient"),
                    new LabelInfo("High vibration", "High vibration"),
                    new LabelInfo("Clogging", "Clogging"),
                    new LabelInfo("Fluctuating", "Fluctuating"),
                };
            }
        }

        /// <summary>
        /// Follows the pattern of the control labels and covers both entries of
        /// SignalProcessingDataDefine. SignalProcessingData reads it under this exact name.
        /// </summary>
        public List<LabelInfo> signalProcessingDataLabelInfoList
        {
            get
            {
                return new List<LabelInfo>()
                {
                    new LabelInfo("X1", "X1"),
                    new LabelInfo("X2", "X2"),
                };
            }
        }

        /// <summary>
        /// Covers only the last two entries of SensorDataDefine. Keeping them apart from the other
        /// sensor labels lets BandSensorData hold them as their own Variable group.
        /// </summary>
        public List<LabelInfo> BandSensorDataLabelInfoList
        {
            get
            {
                return new List<LabelInfo>()
				{
                    new LabelInfo("HW set band", "HW set band"),
                    new LabelInfo("SW set band", "SW set band"),
                };
            }
		}

        /// <summary>
        /// Returns one new label rather than a list, because SensorDataLatch resolves a single
        /// Variable through FindVariable.
        /// </summary>
        public LabelInfo SensorDataLatchLabelInfo
        {
            get
            {
                return new LabelInfo("Amp latch", "Amp latch");
            }
        }

        /// <summary>
        /// Covers the first six entries of SensorDataDefine. The amplitude triples and the two band
        /// entries are grouped by separate label lists.
        /// </summary>
        public List<LabelInfo> SensorDataLabelInfoList
        {
            get
            {
                return new List<LabelInfo>()
                {
                    new LabelInfo("Vortex frequency", "Vortex frequency"),
                    new LabelInfo("Max band", "Max band"),
                    new LabelInfo("Noise ratio", "Noise ratio"),
                    new LabelInfo("NB cal band", "NB cal band"),
                    new LabelInfo("NB cal band 2", "NB cal band 2"),
                    new LabelInfo("Basic band", "Basic band"),
                };
            }
        }

        /// <summary>
        /// The 27 amplitude names, +0 to +8, each with the suffixes A, B and C, in the order used
        /// in SensorDataDefine. This getter rebuilds its list on every read, but AmpSensorData
        /// reads it only while its own cache is empty.
        /// </summary>
        public List<LabelInfo> AmpSensorDataLabelInfoList
        {
            get
            {
                return new List<LabelInfo>()
                {
                    new LabelInfo("+0AmpA", "+0AmpA"),
                    new LabelInfo("+0AmpB", "+0AmpB"),
                    new LabelInfo("+0AmpC", "+0AmpC"),
                    new LabelInfo("+1AmpA", "+1AmpA"),
                    new LabelInfo("+1AmpB", "+1AmpB"),
                    new LabelInfo("+1AmpC", "+1AmpC"),
                    new LabelInfo("+2AmpA", "+2AmpA"),
                    new LabelInfo("+2AmpB", "+2AmpB"),
                    new LabelInfo("+2AmpC", "+2AmpC"),
                    new LabelInfo("+3AmpA", "+3AmpA"),
                    new LabelInfo("+3AmpB", "+3AmpB"),
                    new LabelInfo("+3AmpC", "+3AmpC"),
                    new LabelInfo("+4AmpA", "+4AmpA"),
                    new LabelInfo("+4AmpB", "+4AmpB"),
                    new LabelInfo("+4AmpC", "+4AmpC"),
                    new LabelInfo("+5AmpA", "+5AmpA"),
                    new LabelInfo("+5AmpB", "+5AmpB"),
                    new LabelInfo("+5AmpC", "+5AmpC"),
                    new LabelInfo("+6AmpA", "+6AmpA"),
                    new LabelInfo("+6AmpB", "+6AmpB"),
                    new LabelInfo("+6AmpC", "+6AmpC"),
                    new LabelInfo("+7AmpA", "+7AmpA"),
                    new LabelInfo("+7AmpB", "+7AmpB"),
                    new LabelInfo("+7AmpC", "+7AmpC"),
                    new LabelInfo("+8AmpA", "+8AmpA"),
                    new LabelInfo("+8AmpB", "+8AmpB"),
                    new LabelInfo("+8AmpC", "+8AmpC"),
                };
            }
        }

        private List<Variable> signalProcessingControl;
        /// <summary>
        /// Filled once: a new list is created and passed by reference to FindVariables along with
        /// the control labels. Whatever FindVariables leaves in the list is kept for the life of
        /// the object. Later reads return that same list even if the inherited variables change,
        /// because nothing rebuilds it.
        /// </summary>
        public List<Variable> SignalProcessingControl
        {
            get
            {
                if (null == signalProcessingControl)
                {
                    signalProcessingControl = new List<Variable>();
                    // The field is assigned before this call, so FindVariables receives an
                    // existing list to fill. An empty result is cached as well and is not looked
                    // up again.
                    FindVariables(SignalProcessingControlLabelInfoList, ref signalProcessingControl);
                }

                return signalProcessingControl;
            }
        }

        private List<Variable> signalProcessingData;
        /// <summary>
        /// Uses the same one-time caching as SignalProcessingControl, applied to the X1 and X2
        /// labels.
        /// </summary>
        public List<Variable> SignalProcessingData
        {
            get
            {
                if (null == signalProcessingData)
                {
                    signalProcessingData = new List<Variable>();
                    FindVariables(signalProcessingDataLabelInfoList, ref signalProcessingData);
                }

                return signalProcessingData;
            }
        }

        private Variable sensorDataLatch;
        public Variable SensorDataLatch
        {
            get
            {
                if (null == sensorDataLatch)
                {
                    // Resolved with FindVariable rather than FindVariables. If the call returns
                    // null, the field stays null and the lookup runs again on the next read. The
                    // list properties behave differently: they cache even an empty result.
                    sensorDataLatch = FindVariable(SensorDataLatchLabelInfo);
                }

                return sensorDataLatch;
            }
        }

        private List<Variable> sensorData;
        /// <summary>
        /// Caches the Variables for the six general sensor labels. The amplitude and band entries
        /// go to AmpSensorData and BandSensorData instead.
        /// </summary>
        public List<Variable> SensorData
        {
            get
            {
                if (null == sensorData)
                {
                    sensorData = new List<Variable>();
                    FindVariables(SensorDataLabelInfoList, ref sensorData);
                }

                return sensorData;
            }
        }

        private List<Variable> ampSensorData;
        /// <summary>
        /// Caches all 27 amplitude Variables in one list, built from the label list on the first
        /// read only.
        /// </summary>
        public List<Variable> AmpSensorData
        {
            get
            {
                if (null == ampSensorData)
                {
                    ampSensorData = new List<Variable>();
                    FindVariables(AmpSensorDataLabelInfoList, ref ampSensorData);
                }

                return ampSensorData;
            }
        }

        private List<Variable> bandSensorData;
        /// <summary>
        /// Caches the Variables for the two band entries at the end of SensorDataDefine.
        /// </summary>
        public List<Variable> BandSensorData
        {
            get
            {
                if (null == bandSensorData)
                {
                    bandSensorData = new List<Variable>();
                    FindVariables(BandSensorDataLabelInfoList, ref bandSensorData);
                }

                return bandSensorData;
            }
        }

        /// <summary>
        /// Six control parameter names. Of the eight entries in SignalProcessingControlDefine, the
        /// two enum entries, TLA mode and Maxband mode, are left out. Each name has to equal a
        /// Variable Name exactly, because the lookup below compares strings with ==, which is
        /// ordinal and case-sensitive.
        /// </summary>
        private List<string> possibleWriteFailedVariablesNames = new List<string>()
        {
            "TP2 gain", "Rate limit", "Transient", "High vibration", "Clogging", "Fluctuating"
        };

        private List<Variable> possibleWriteFailedVariables;
        public List<Variable> PossibleWriteFailedVariables
        {
            get
            {
                // The guard checks Variables as well as the cache. While Variables is null, the
                // getter builds nothing and returns null, so a later read tries again. Once the
                // list is built it is never refreshed, even if Variables changes afterwards.
                if ((null == possibleWriteFailedVariables) && (null != Variables))
                {
                    possibleWriteFailedVariables = new List<Variable>();
                    Variable temp;
                    // Walks the names in their listed order, so the result keeps that order, minus
                    // any names that are not found.
                    foreach(string name in possibleWriteFailedVariablesNames)
                    {
                        // List.Find returns the first matching element, or null when none matches.
                        // The first test skips entries whose Name is null. If two variables share
                        // a name, only the earlier one is taken.
                        temp = Variables.Find(e => e.Name != null && e.Name == name);
                        // A missing name is dropped without any signal. The result can therefore
                        // hold fewer than six entries, and it is an empty list when Variables
                        // contains none of them.
                        if(null != temp)
                        {
                            possibleWriteFailedVariables.Add(temp);
                        }
                    }
                }
                // Returns null as long as Variables was null at every read so far; otherwise it
                // returns the cached list. Callers need to handle the null case before iterating.
                return possibleWriteFailedVariables;
            }
        }
    }
}
