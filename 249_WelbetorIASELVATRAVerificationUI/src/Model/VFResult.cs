/*
 * Holds the outcome of one device verification: named results for each check, three-point output
 * readings kept separately for ammeter and voltmeter, pulse, status and input readings, plus the
 * options and report fields that go with them. Item results are written through the setters or the
 * two Set helpers. The Get...TotalResult methods fold them into one summary each, using the shared
 * GetTotalResult precedence and GetLatestTime. The whole object round-trips through
 * BinaryFormatter bytes; reading back goes through VFResultBinder and yields null on any failure.
 * Most result properties build a default when their field is null, so the totals can read them
 * without null checks.
 */
using System;
using System.IO;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// Serializable so that BinaryFormatter can write the whole object graph. Every type reachable
    /// from these fields must also be serializable, and on reading it must be accepted by
    /// VFResultBinder.
    /// </summary>
    [Serializable]
    public class VFResult
    {
        // set IsDeviceVarificationValid to the default value
        private Boolean isDeviceVarificationValid = false;
        public Boolean IsDeviceVarificationValid
        {
            set { isDeviceVarificationValid = value; }
            get { return isDeviceVarificationValid; }
        }

        /// <summary>
        /// These seven fields start as null. Their getters fill each one, the first time it is
        /// read, with a Blank result under that check's label.
        /// </summary>
        private VerificationResult sensorCircuitResult;
        private VerificationResult sigCircuitResult;
        private VerificationResult calculationCircuitResult;
        private VerificationResult alarmCheckResult;
        private VerificationResult alarmHistoryResult;
        private VerificationResult detectorResult;
        private VerificationResult transmitterResult;
        /// <summary>
        /// Unlike the seven fields above, this one is created up front, with LastTime at
        /// DateTime.MinValue so it loses to any stamped time. Its getter still recreates it if null
        /// is assigned.
        /// </summary>
        private VerificationResult displayResult = new VerificationResult()
        {
            Name = Resources.Resources.Label_Standard_Display,
            Result = VerificationResults.Blank,
            LastTime = DateTime.MinValue
        };

        /// <summary>
        /// There are six output entries, one 4/12/20 set for each meter type named by the field
        /// suffix. Only the set matching SelectedVASetting feeds GetAnalogOutputToatalResult().
        /// Their getters have no null fallback, so assigning null to one makes that total throw a
        /// NullReferenceException.
        /// </summary>
        private AnalogOutputItemResult aoResult4mA_Ammeter = new AnalogOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_4mA,
            SettingValue = 4,
            Result = VerificationResults.Blank
        };

        private AnalogOutputItemResult aoResult12mA_Ammeter = new AnalogOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_12mA,
            SettingValue = 12,
            Result = VerificationResults.Blank
        };

        private AnalogOutputItemResult aoResult20mA_Ammeter = new AnalogOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_20mA,
            SettingValue = 20,
            Result = VerificationResults.Blank
        };

        private AnalogOutputItemResult aoResult4mA_Voltmeter = new AnalogOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_4mA,
            SettingValue = 4,
            Result = VerificationResults.Blank
        };

        private AnalogOutputItemResult aoResult12mA_Voltmeter = new AnalogOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_12mA,
            SettingValue = 12,
            Result = VerificationResults.Blank
        };

        private AnalogOutputItemResult aoResult20mA_Voltmeter = new AnalogOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_20mA,
            SettingValue = 20,
            Result = VerificationResults.Blank
        };

        /// <summary>
        /// This single pulse entry, with setting value 1000, is the only input to the Pluse output
        /// total.
        /// </summary>
        private AnalogOutputItemResult poResult = new AnalogOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.PO_Result_Name_1000Hz,
            SettingValue = 1000,
            Result = VerificationResults.Blank
        };

        /// <summary>
        /// The open and close entries start with MeasuredValue and PreviousValue at NAN and Result
        /// at Blank. GetSOTotalResult combines the pair.
        /// </summary>
        private StatusOutputItemResult soResultOpen = new StatusOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Open,
            SettingValue = EnumStatusOutputSettingType.Open,
            MeasuredValue = EnumStatusOutputMeasureType.NAN,
            PreviousValue = EnumStatusOutputMeasureType.NAN,
            Result = VerificationResults.Blank
        };

        private StatusOutputItemResult soResultClose = new StatusOutputItemResult()
        {
            Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Close,
            SettingValue = EnumStatusOutputSettingType.Close,
            MeasuredValue = EnumStatusOutputMeasureType.NAN,
            PreviousValue = EnumStatusOutputMeasureType.NAN,
            Result = VerificationResults.Blank
        };

        /// <summary>
        /// This is the sole source for GetAITotalResult. It starts Blank with MeasuredValue 0.0.
        /// </summary>
        private AnalogInputItemResult aiResult = new AnalogInputItemResult()
        {
            Name = string.Empty,
            MeasuredValue = 0.0,
            Result = VerificationResults.Blank
        };

        /// <summary>
        /// Both stay at their NAN members until the caller sets the sensor type and the load
        /// option.
        /// </summary>
        private EnumIntegralRemoteType flowSensorType = EnumIntegralRemoteType.IntegralRemoteType_NAN;
        private EnumDataLoadOptionType dataLoadOption = EnumDataLoadOptionType.NAN;

        /// <summary>
        /// These flags default to false. They are only stored and serialized; no total in this
        /// class consults them.
        /// </summary>
        private bool isDisplayIntalled = false;
        private bool isIOTypeAOValid = false;
        private bool isIOTypePOValid = false;
        private bool isIOTypeSOValid = false;
        private bool isIOTypeAIValid = false;
        /// <summary>
        /// This stays null until ReportDate is first read, which stamps the current time.
        /// </summary>
        private DateTime? reportDate;
        private bool hasSomeDeviceInfoWrong = false;
        /// <summary>
        /// Ammeter by default, so the ammeter set is the one totalled unless the caller switches to
        /// Voltmeter.
        /// </summary>
        private EnumAnalogOutputType selectedVASetting = EnumAnalogOutputType.Ammeter;
        private int loadResistanceValue = 500;
        private String rollBackFilePath = "";
        private Boolean isDataLock = false;

        /// <summary>
        /// The check selections default to true. The totals below do not consult them, so a
        /// deselected check still contributes its stored result.
        /// </summary>
        private Boolean isSelectedSensorCircuit = true;
        private Boolean isSelectedSignalProcessingCircuit = true;
        private Boolean isSelectedCalculationCircuit = true;
        private Boolean isSelectedAlarmCheck = true;
        private Boolean isSelectedAlarmHistoryCheck = true;

        /// <summary>
        /// This is the public entry to the serializer. Exceptions from BinaryFormatter reach the
        /// caller here, unlike the reading side, which swallows them. Pass the bytes to
        /// DesericalizeVerificationResult to read them back.
        /// </summary>
        public static byte[] GetSericalizedVerificationResult(VFResult result)
        {
            return SericalizeVerificationResult(result);
        }

        /// <summary>
        /// Returns null for null or empty input without touching the formatter. It also returns
        /// null for any failure during reading, including a type refused by VFResultBinder, so
        /// callers only have to test for null.
        /// </summary>
        public static VFResult DesericalizeVerificationResult(byte[] bytes)
        {
            VFResult result = null;
            try
            {
                if (bytes != null && bytes.Length != 0)
                {
                    result = DesericalizeToVerificationResult(bytes);
                }
            }
            catch
            {
                result = null;
            }

            return result;
        }

        private static byte[] SericalizeVerificationResult(VFResult results)
        {
            MemoryStream ms = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bi = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            bi.Serialize(ms, results);

            // ToArray copies out exactly the bytes written, not the stream's larger internal
            // buffer.
            return ms.ToArray();
        }

        private static VFResult DesericalizeToVerificationResult(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bi = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // With the binder set before Deserialize, every type named in the stream, the root
            // VFResult included, goes through VFResultBinder.BindToType.
            bi.Binder = new VFResultBinder();

            // The cast throws InvalidCastException if the root object is some other allowed type.
            // The public caller turns that into null as well.
            return (VFResult)bi.Deserialize(ms);
        }

        public int BuiltInVFResult { get; set; }

        #region properties for original VFResult

        /// <summary>
        /// If the field is null, for example after null was assigned, the getter creates a Blank
        /// result under the sensor circuit label and stores it. Later reads then return the same
        /// instance, and GetCircuitTotalResult can read Result directly. The other lazily built
        /// results below follow the same pattern.
        /// </summary>
        public VerificationResult SensorCircuitResult
        {
            get { return sensorCircuitResult ?? (sensorCircuitResult = new VerificationResult()
            {
                Name = Resources.Resources.Label_Sensor_Circuit,
                Result = VerificationResults.Blank
            }); }

            set { sensorCircuitResult = value; }
        }

        public VerificationResult SigCircuitResult
        {
            get
            {
                return sigCircuitResult ?? (sigCircuitResult = new VerificationResult()
                {
                    Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Signal_Processing_Circuit,
                    Result = VerificationResults.Blank
                });
            }

            set { sigCircuitResult = value; }
        }

        public VerificationResult CalculationCircuitResult
        {
            get
            {
                return calculationCircuitResult ?? (calculationCircuitResult = new VerificationResult()
                    {
                        Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Calculation_Circuit,
                        Result = VerificationResults.Blank
                    });
            }

            set { calculationCircuitResult = value; }
        }

        public VerificationResult AlarmCheckResult
        {
            get
            {
                return alarmCheckResult ?? (alarmCheckResult = new VerificationResult()
                    {
                        Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Alarm_Check,
                        Result = VerificationResults.Blank
                    });
            }

            set { alarmCheckResult = value; }
        }

        public VerificationResult AlarmHistoryResult
        {
            get
            {
                return alarmHistoryResult ?? (alarmHistoryResult = new VerificationResult()
                    {
                        Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Alarm_History,
                        Result = VerificationResults.Blank
                    });
            }

            set { alarmHistoryResult = value; }
        }

        public VerificationResult DetectorResult
        {
            get
            {
                // Uses Label_Sensor, the same label SetPhysicalAppearanceResult gives, so the name
                // stays the same after the result is replaced.
                return detectorResult ?? (detectorResult = new VerificationResult()
                    {
                        Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Sensor,
                        Result = VerificationResults.Blank
                    });
            }

            set { detectorResult = value; }
        }

        public VerificationResult TransmitterResult
        {
            get
            {
                return transmitterResult ?? (transmitterResult = new VerificationResult()
                    {
                        Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.label_Transmitter,
                        Result = VerificationResults.Blank
                    });
            }

            set { transmitterResult = value; }
        }

        /// <summary>
        /// Replaces both objects instead of editing them, so a reference a caller still holds to an
        /// old result keeps its old values. Each new result gets its own DateTime.Now stamp in
        /// local time. GetPhysicalAppearanceResult reports the later of the two, normally the
        /// transmitter's because it is stamped second.
        /// </summary>
        public void SetPhysicalAppearanceResult(VerificationResults flowSensorResult, VerificationResults transmitterResult)
        {
            var newFlowSensorResult = new VerificationResult();
            newFlowSensorResult.Name = Resources.Resources.Label_Sensor;
            newFlowSensorResult.Result = flowSensorResult;
            newFlowSensorResult.LastTime = DateTime.Now;
            this.DetectorResult = newFlowSensorResult;

            var newTransmitterResult = new VerificationResult();
            newTransmitterResult.Name = Resources.Resources.label_Transmitter;
            newTransmitterResult.Result = transmitterResult;
            newTransmitterResult.LastTime = DateTime.Now;
            this.TransmitterResult = newTransmitterResult;

        }


        /// <summary>
        /// No group total in this class reads this result; it is only read and written as a whole.
        /// </summary>
        public VerificationResult DisplayResult
        {
            get
            {
                return displayResult ?? (displayResult = new VerificationResult()
                    {
                        Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Standard_Display,
                        Result = VerificationResults.Blank
                    });
            }

            set { displayResult = value; }
        }

        /// <summary>
        /// Stores a fresh result under the display label, stamped with the current local time. It
        /// replaces the initial one, whose LastTime is MinValue.
        /// </summary>
        public void SetLCDTestResult(VerificationResults lcdDisplayResult)
        {
            var newLCDDisplayResult = new VerificationResult();
            newLCDDisplayResult.Name = Resources.Resources.Label_Standard_Display;
            newLCDDisplayResult.Result = lcdDisplayResult;
            newLCDDisplayResult.LastTime = DateTime.Now;
            this.DisplayResult = newLCDDisplayResult;

        }

        #endregion

        /// <summary>
        /// Builds a new summary on every call from the three circuit results; nothing is cached.
        /// For example, Passed, Passed, Failed gives Failed, and LastTime is the latest of the
        /// three stamps.
        /// </summary>
        public VerificationResult GetCircuitTotalResult()
        {
            VerificationResult circuitTotalResult = new VerificationResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Standard_Circuit,
                Result = GetTotalResult(this.SensorCircuitResult.Result, this.SigCircuitResult.Result, this.CalculationCircuitResult.Result),
                LastTime = GetLatestTime(this.SensorCircuitResult.LastTime, this.SigCircuitResult.LastTime, this.CalculationCircuitResult.LastTime)
            };

            return circuitTotalResult;
        }

        /// <summary>
        /// Get Device Status Verification Result for whole Device.
        /// </summary>
        public VerificationResult GetDeviceStatusResult()
        {
            // Combines alarm check and alarm history with the two-argument GetTotalResult. For
            // example, Passed and Unknown give Unknown.
            VerificationResult deviceStatusResult = new VerificationResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Standard_DeviceStatus,
                Result = GetTotalResult(this.AlarmCheckResult.Result, this.AlarmHistoryResult.Result),
                LastTime = GetLatestTime(this.AlarmCheckResult.LastTime, this.AlarmHistoryResult.LastTime),
            };

            return deviceStatusResult;
        }

        public VerificationResult GetPhysicalAppearanceResult()
        {
            // If neither result was ever set, both getters create Blank results, so the summary is
            // Blank with whatever default LastTime they carry.
            VerificationResult physicalAppearanceResult = new VerificationResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Standard_PhysicalAppearance,
                Result = GetTotalResult(this.DetectorResult.Result, this.TransmitterResult.Result),
                LastTime = GetLatestTime(this.DetectorResult.LastTime, this.TransmitterResult.LastTime),
            };
            return physicalAppearanceResult;
        }

        /// <summary>
        /// Get Total result
        /// </summary>
        public static VerificationResults GetTotalResult(VerificationResults result1, VerificationResults result2, VerificationResults result3)
        {
            VerificationResults total = VerificationResults.Blank;

            // Agreement is checked first: if all three are equal, that value is returned whatever
            // it is. Otherwise a fixed precedence applies, Blank over Failed over Unknown over
            // Passed, so one unfinished item keeps the group Blank even when another failed. For
            // example, Passed, Blank, Failed gives Blank, and Passed, Unknown, Passed gives
            // Unknown.
            if (result1 == result2 && result2 == result3 && result1 == result3)
            {
                total = result1;
            }
            else if (result1 == VerificationResults.Blank || result2 == VerificationResults.Blank || result3 == VerificationResults.Blank)
            {
                total = VerificationResults.Blank;
            }
            else if (result1 == VerificationResults.Failed || result2 == VerificationResults.Failed || result3 == VerificationResults.Failed)
            {
                total = VerificationResults.Failed;
            }
            else if (result1 == VerificationResults.Unknown || result2 == VerificationResults.Unknown || result3 == VerificationResults.Unknown)
            {
                total = VerificationResults.Unknown;
            }
            else if (result1 == VerificationResults.Passed || result2 == VerificationResults.Passed || result3 == VerificationResults.Passed)
            {
                total = VerificationResults.Passed;
            }
            else
            {
                // This is reached only when the values differ and none of Blank, Failed, Unknown
                // or Passed appears among them.
                total = VerificationResults.Blank;
            }

            return total;
        }

        /// <summary>
        /// Get Total result
        /// </summary>
        public static VerificationResults GetTotalResult(VerificationResults result1, VerificationResults result2)
        {
            VerificationResults total = VerificationResults.Blank;

            // Same precedence as the three-argument overload. Failed with Passed gives Failed,
            // Unknown with Passed gives Unknown, and Blank with Failed gives Blank.
            if (result1 == result2)
            {
                total = result1;
            }
            else if (result1 == VerificationResults.Blank || result2 == VerificationResults.Blank)
            {
                total = VerificationResults.Blank;
            }
            else if (result1 == VerificationResults.Failed || result2 == VerificationResults.Failed)
            {
                total = VerificationResults.Failed;
            }
            else if (result1 == VerificationResults.Unknown || result2 == VerificationResults.Unknown)
            {
                total = VerificationResults.Unknown;
            }
            else if (result1 == VerificationResults.Passed || result2 == VerificationResults.Passed)
            {
                total = VerificationResults.Passed;
            }
            else
            {
                total = VerificationResults.Blank;
            }

            return total;
        }

        private DateTime GetLatestTime(DateTime lastTime1, DateTime lastTime2)
        {
            // The comparison uses ticks only and ignores DateTimeKind. If both are
            // DateTime.MinValue, the result stays MinValue.
            return lastTime1 > lastTime2 ? lastTime1 : lastTime2;
        }

        private DateTime GetLatestTime(DateTime lastTime1, DateTime lastTime2, DateTime lastTime3)
        {
            // Running maximum: start from the first time and replace it with each later one. For
            // example, 10:00, 12:00, 11:00 gives 12:00.
            DateTime latestTime = lastTime1;

            if (latestTime < lastTime2)
            {
                latestTime = lastTime2;
            }

            if (latestTime < lastTime3)
            {
                latestTime = lastTime3;
            }

            return latestTime;
        }

        #region properties for Analog Output by ammeter

        /// <summary>
        /// A plain pass-through with no null fallback, so the entry is exactly what was last
        /// assigned.
        /// </summary>
        public AnalogOutputItemResult AOResult4mA_Ammeter
        {
            get { return aoResult4mA_Ammeter; }
            set { aoResult4mA_Ammeter = value; }
        }

        public AnalogOutputItemResult AOResult12mA_Ammeter
        {
            get { return aoResult12mA_Ammeter; }
            set { aoResult12mA_Ammeter = value; }
        }

        public AnalogOutputItemResult AOResult20mA_Ammeter
        {
            get { return aoResult20mA_Ammeter; }
            set { aoResult20mA_Ammeter = value; }
        }

        #endregion

        #region properties for Analog Output by voltmeter

        public void InitializeAoResult4mA_Voltmeter()
        {
            // Discards any reading and puts back a Blank entry matching the field initializer.
            // Calling all three Initialize methods returns the voltmeter set to its starting
            // state.
            this.aoResult4mA_Voltmeter = new AnalogOutputItemResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_4mA,
                SettingValue = 4,
                Result = VerificationResults.Blank,
            };
        }

        public void InitializeAoResult12mA_Voltmeter()
        {
            this.aoResult12mA_Voltmeter = new AnalogOutputItemResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_12mA,
                SettingValue = 12,
                Result = VerificationResults.Blank,
            };
        }

        public void InitializeAoResult20mA_Voltmeter()
        {
            this.aoResult20mA_Voltmeter = new AnalogOutputItemResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.AO_Result_Name_20mA,
                SettingValue = 20,
                Result = VerificationResults.Blank
            };
        }

        public AnalogOutputItemResult AOResult4mA_Voltmeter
        {
            get { return aoResult4mA_Voltmeter; }
            set { aoResult4mA_Voltmeter = value; }
        }

        public AnalogOutputItemResult AOResult12mA_Voltmeter
        {
            get { return aoResult12mA_Voltmeter; }
            set { aoResult12mA_Voltmeter = value; }
        }

        public AnalogOutputItemResult AOResult20mA_Voltmeter
        {
            get { return aoResult20mA_Voltmeter; }
            set { aoResult20mA_Voltmeter = value; }
        }

        #endregion

        #region properties for Analog Output Verification Results


        public VerificationResult GetAnalogOutputToatalResult(AnalogOutputItemResult aoResult4mA,
                                                              AnalogOutputItemResult aoResult12mA,
                                                              AnalogOutputItemResult aoResult20mA)
        {
            // Takes the three entries explicitly, so either meter's set can be totalled. Each
            // argument must be non-null, because its Result and LastTime are read directly.
            var aoTotal = new VerificationResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Enhanced_AO,
                Result = GetTotalResult(aoResult4mA.Result, aoResult12mA.Result, aoResult20mA.Result),
                LastTime = GetLatestTime(aoResult4mA.LastTime, aoResult12mA.LastTime, aoResult20mA.LastTime)
            };

            return aoTotal;
        }


        public VerificationResult GetAnalogOutputToatalResult()
        {
            var aoTotal = new VerificationResult();

            // Any SelectedVASetting other than Ammeter or Voltmeter leaves aoTotal as a bare new
            // VerificationResult, with no name or time set.
            if (this.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                aoTotal = GetAnalogOutputToatalResult(this.AOResult4mA_Ammeter, this.AOResult12mA_Ammeter, this.AOResult20mA_Ammeter);
            }
            else if (this.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                aoTotal = GetAnalogOutputToatalResult(this.AOResult4mA_Voltmeter, this.AOResult12mA_Voltmeter, this.AOResult20mA_Voltmeter);
            }

            return aoTotal;
        }

        #endregion

        #region properties for Pluse Output by ammeter

        public AnalogOutputItemResult POResult
        {
            // When the field is null, the fallback is a bare AnalogOutputItemResult, without the
            // name or the 1000 setting value that the field initializer gives.
            get { return poResult ?? (poResult = new AnalogOutputItemResult()); }
            set { poResult = value; }
        }

        #endregion

        #region properties for Pluse Output Verification Results

        public VerificationResult GetPluseOutputToatalResult(AnalogOutputItemResult poResult)
        {
            // A single entry needs no precedence: its Result and LastTime are copied unchanged
            // under the Pluse output label.
            var poTotal = new VerificationResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Enhanced_PO,
                Result = poResult.Result,
                LastTime = poResult.LastTime
            };

            return poTotal;
        }


        public VerificationResult GetPluseOutputToatalResult()
        {
            var poTotal = new VerificationResult();

            // Reads through POResult, so a null field yields a bare entry rather than a
            // NullReferenceException.
            poTotal = GetPluseOutputToatalResult(this.POResult);

            return poTotal;
        }

        #endregion

        #region properties for Status Output

        public StatusOutputItemResult SOResultOpen
        {
            // Like POResult, the null fallback here and in SOResultClose is a bare entry, without
            // the name or setting value of the field initializer.
            get { return soResultOpen ?? (soResultOpen = new StatusOutputItemResult()); }
            set { soResultOpen = value; }
        }

        public StatusOutputItemResult SOResultClose
        {
            get { return soResultClose ?? (soResultClose = new StatusOutputItemResult()); }
            set { soResultClose = value; }
        }

        #endregion

        #region properties for Status Output Verification Results

        public VerificationResult GetSOTotalResult()
        {
            // Reads through the lazy properties, so neither entry can be null. For example, open
            // Passed with close Failed gives Failed, and open Blank with close Passed gives Blank.
            var soTotal = new VerificationResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Enhanced_SO,
                Result = GetTotalResult(SOResultOpen.Result, SOResultClose.Result),
                LastTime = GetLatestTime(SOResultOpen.LastTime, SOResultClose.LastTime)
            };

            return soTotal;
        }

        #endregion

        #region properties for Analog Input

        public AnalogInputItemResult AIResult
        {
            // The fallback for a null field is a bare AnalogInputItemResult.
            get { return aiResult ?? (aiResult = new AnalogInputItemResult()); }
            set { aiResult = value; }
        }

        #endregion

        #region properties for Analog Input Verification Results

        public VerificationResult GetAITotalResult(AnalogInputItemResult aiResult)
        {
            // Copies the single entry's Result and LastTime unchanged under the AI label.
            var aiTotal = new VerificationResult()
            {
                Name = Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Enhanced_AI,
                Result = aiResult.Result,
                LastTime = aiResult.LastTime
            };

            return aiTotal;
        }


        public VerificationResult GetAITotalResult()
        {
            var aiTotal = new VerificationResult();

            // Reads through AIResult, so a null field yields a bare entry instead of throwing.
            aiTotal = GetAITotalResult(this.AIResult);

            return aiTotal;
        }

        #endregion

        public EnumIntegralRemoteType FlowSensorType
        {
            get { return flowSensorType; }
            set { flowSensorType = value; }
        }

        public EnumDataLoadOptionType DataLoadOption
        {
            get { return dataLoadOption; }
            set { dataLoadOption = value; }
        }

        public Boolean IsDisplayIntalled
        {
            get { return isDisplayIntalled; }
            set { isDisplayIntalled = value; }
        }

        public Boolean IsIOTypeAOValid
        {
            get { return isIOTypeAOValid; }
            set { isIOTypeAOValid = value; }
        }

        public Boolean IsIOTypePOValid
        {
            get { return isIOTypePOValid; }
            set { isIOTypePOValid = value; }
        }

        public Boolean IsIOTypeSOValid
        {
            get { return isIOTypeSOValid; }
            set { isIOTypeSOValid = value; }
        }

        public Boolean IsIOTypeAIValid
        {
            get { return isIOTypeAIValid; }
            set { isIOTypeAIValid = value; }
        }

        #region Properties for the Report

        /// <summary>
        /// These free-text report fields are null until a caller sets them.
        /// </summary>
        public String ReportDrawer { get; set; }

        public String ReportComments { get; set; }

        public String ReportSignature { get; set; }

        public DateTime? ReportDate
        {
            // Reading this when it is null stamps DateTime.Now and keeps that value, so repeated
            // reads agree. After null is assigned, the next read stamps the time of that read, so
            // the getter never returns null.
            get { return reportDate ?? (reportDate = DateTime.Now); }
            set { reportDate = value; }
        }

        /// <summary>
        /// The setter is private, so only MakeDeviceBasicInfoModel fills this; it is null until
        /// that method runs.
        /// </summary>
        public DeviceBasicInformationModel DeviceInfoModel { get; private set; }

        public Boolean HasSomeDeviceInfoWrong
        {
            get { return hasSomeDeviceInfoWrong; }
            private set { hasSomeDeviceInfoWrong = value; }
        }

        /// <summary>
        /// Make DeviceBasicInformationModel for Report
        /// </summary>
        /// <returns>If infomations is not exist or invalid return true ,else return false</returns>
        public Boolean MakeDeviceBasicInfoModel(VariableManager variables)
        {
            // An empty model is put in place first. If the creator throws, DeviceInfoModel is left
            // as this empty model and HasSomeDeviceInfoWrong keeps its previous value.
            this.DeviceInfoModel = new DeviceBasicInformationModel();

            Report.DeviceBasicInfoCreater creater = new Report.DeviceBasicInfoCreater(variables);
            DeviceBasicInformationModel deviceBasicInfoModel = null;
            // The creator fills the out model and returns the flag. The model it produced replaces
            // the empty one even when the flag is true, and the flag also stays readable through
            // HasSomeDeviceInfoWrong.
            this.HasSomeDeviceInfoWrong = creater.CreateDeviceBasicInfos(out deviceBasicInfoModel);
            this.DeviceInfoModel = deviceBasicInfoModel;
            return this.HasSomeDeviceInfoWrong;
        }

        public EnumAnalogOutputType SelectedVASetting
        {
            // Switching this changes which stored set GetAnalogOutputToatalResult() totals. Both
            // sets keep their values either way.
            get { return selectedVASetting; }
            set { selectedVASetting = value; }
        }

        public int LoadResistanceValue
        {
            // Stored as given, default 500; no range is enforced here.
            get { return loadResistanceValue; }
            set { loadResistanceValue = value; }
        }

        public String RollBackFilePath
        {
            // An empty string by default. This class only stores the path and never opens or
            // checks it.
            get { return rollBackFilePath; }
            set { rollBackFilePath = value; }
        }

        public Boolean IsDataLock
        {
            // A stored flag only; nothing in this class refuses writes when it is true.
            get { return isDataLock; }
            set { isDataLock = value; }
        }

        /// <summary>
        /// Sensor Circuit Verification Select Flag
        /// </summary>
        public Boolean IsSelectedSensorCircuit
        {
            get { return isSelectedSensorCircuit; }
            set { isSelectedSensorCircuit = value; }
        }

        /// <summary>
        /// Signal Processing Circuit Verification Select Flag
        /// </summary>
        public Boolean IsSelectedSignalProcessingCircuit
        {
            get { return isSelectedSignalProcessingCircuit; }
            set { isSelectedSignalProcessingCircuit = value; }
        }

        /// <summary>
        /// Calculation Circuit Verification Select Flag
        /// </summary>
        public Boolean IsSelectedCalculationCircuit
        {
            get { return isSelectedCalculationCircuit; }
            set { isSelectedCalculationCircuit = value; }
        }

        /// <summary>
        /// Alarm Check Verification Select Flag
        /// </summary>
        public Boolean IsSelectedAlarmCheck
        {
            get { return isSelectedAlarmCheck; }
            set { isSelectedAlarmCheck = value; }
        }

        /// <summary>
        /// Alarm History Check Verification Select Flag
        /// </summary>
        public Boolean IsSelectedAlarmHistoryCheck
        {
            get { return isSelectedAlarmHistoryCheck; }
            set { isSelectedAlarmHistoryCheck = value; }
        }

        #endregion
    }

    /// <summary>
    /// Restricts reading a stored result to the types a result is built of.
    /// </summary>
    internal sealed class VFResultBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// BinaryFormatter calls this for each type named in the stream. It joins type and assembly
        /// into an assembly-qualified name and resolves it without throwing, so an unknown type
        /// gives null. An unresolved type and one rejected by SavedDataTypes.IsAllowed both raise
        /// SerializationException, which stops Deserialize; DesericalizeVerificationResult then
        /// returns null.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !Welbetor.IA.Dtm.AdvanceFunction.SavedDataTypes.IsAllowed(type))
            {
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in saved data: " + typeName);
            }
            return type;
        }
    }
}
