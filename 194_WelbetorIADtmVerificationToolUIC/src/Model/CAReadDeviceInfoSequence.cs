/*
 * Supplies the device-specific list of parameter names for the inherited ReadDeviceInfoSequence.
 * Only the name list is overridden here; what is done with each name is left to the base sequence,
 * which VerificationWizard-driven verification creates through CAVerficationSequenceProvider.
 */
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    public class CAReadDeviceInfoSequence : ReadDeviceInfoSequence
    {
        public CAReadDeviceInfoSequence(VerificationFunctionContext verificationFunctionContext)
            : base(verificationFunctionContext)
        {
        }

        /// <summary>
        /// Builds the list on the first call and caches it in the inherited deviceInfoParameters
        /// field, so later calls return the same instance. Any change a caller makes to the
        /// returned list is therefore seen by every later call. If the field was already assigned
        /// before the first call, that existing list is returned instead of this one.
        /// </summary>
        protected override List<string> GetDeviceInfoParameterNames()
        {
            if (deviceInfoParameters == null)
            {
                // Each entry is a device variable name. STD MF and FNR MF are the exact strings
                // that CADeviceBasicInfoCreater.GetMF passes to GetVariableValue.
                deviceInfoParameters = new List<string> {
                    "Basic model code",
                    "Suffix Config 1",
                    "Suffix Config 2",
                    "Option 1",
                    "Option 2",
                    "Option 3",
                    "Option 4",
                    "Remote sensor basic model code",
                    "Remote sensor suffix Config 1",
                    "Remote sensor suffix Config 2",
                    "Remote sensor option 1",
                    "Remote sensor option 2",
                    "Remote sensor option 3",
                    "Remote sensor option 4",
                    "IO Type",
                    "Low MF",
                    "STD MF",
                    "Low MF(EDF)",
                    "FNR MF",
                    "Select flow sensor",
                    "Measure mode",
                    "Nominal size unit",
                    "Nominal size",
                    "Zero",
                    "Main board revision",
                    "Sensor board revision",
                    "Indicator board revision",
                    "Tag number",
                    "Transmitter serial NO",
                    "Flow sensor serial NO",
                    "Operation time",
                    "PV flow select",
                    "Velocity flow span",
                    "Velocity flow unit",
                    "Velocity flow damping AO/frequency",
                    "Volume flow span",
                    "Volume flow unit",
                    "Time unit",
                    "Volume flow damping AO/frequency",
                    "Mass flow span",
                    "Mass flow unit",
                    "Mass flow damping AO/frequency",
                    "Velocity Check",
                    "Nominal size unit",
                    "Nominal size",
                    "SP Order"
                };
            }
            return deviceInfoParameters;
        }
    }
}
