/*
 * Supplies the HART verification context with its fixed lists of display names: the device
 * information parameters and the verification items. The constructor adds nothing to the base
 * VerificationFunctionContext. Both overrides build a new list on each call.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART
{
    using System.Collections.Generic;
    using Welbetor.IA.SELVATRA.Verification.UI;

    /// <summary>
    /// Hart verification function context.
    /// </summary>
    public class HartVerificationFunctionContext : VerificationFunctionContext
    {
        /// <summary>
        /// Hart verification function context.
        /// </summary>
        public HartVerificationFunctionContext()
            : base()
        {
            
        }

        /// <inheritdoc/>
        public override List<string> GetDeviceInfoParameterNames()
        {
            // Returns 33 device information names in display order: identity, sensor and
            // transmitter MS codes 1 to 6, serial numbers, revisions, style codes, assembly part
            // numbers, sizing and K factor, operation time and release date. The strings are
            // returned exactly as written, including the trailing space on the main assembly
            // entry. Because the list is new on each call, a caller can change it without
            // affecting later calls.
            return new List<string>
            {
                "Communication type",
                "Model type",
                "Tag",
                "Long tag",
                "Sensor MS code 1",
                "Sensor MS code 2",
                "Sensor MS code 3",
                "Sensor MS code 4",
                "Sensor MS code 5",
                "Sensor MS code 6",
                "Transmitter MS code 1",
                "Transmitter MS code 2",
                "Transmitter MS code 3",
                "Transmitter MS code 4",
                "Transmitter MS code 5",
                "Transmitter MS code 6",
                "Sensor serial no.",
                "Transmitter serial no.",
                "Software revision",
                "Hardware revision",
                "Sensor style code",
                "Transmitter style code",
                "Main assy part no. ",
                "Sensor assy part no.",
                "HMI assy part no.",
                "Detector assy part no.",
                "Nominal size",
                "Body type",
                "Sensor type",
                "K factor",
                "K factor unit",
                "Operation time",
                "Release date",
            };
        }

        /// <inheritdoc/>
        public override List<string> GetVerificationItemsParameterNames()
        {
            // Returns the three verification item names in a new list each time, so callers get
            // their own copy to change.
            return new List<string>
            {
                "Built-in verification exe",
                "Display test",
                "Test exe",
            };
        }
    }
}
