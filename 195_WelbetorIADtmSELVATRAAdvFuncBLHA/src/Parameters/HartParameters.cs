/*
 * Defines a fixed catalogue of HART device parameters and offers lookups over it by name. Each
 * entry pairs a name with a Datatype and, for many entries, a byte size. GetParameters builds the
 * catalogue from scratch, the HartDeviceParameters property forwards to it, and both lookup
 * methods read through that property. No state is kept between calls, so every property read and
 * every lookup builds a new list of new entry objects. Nothing a caller changes on a returned
 * entry is seen later. Lookups scan the list in order and stop at the first entry whose ID equals
 * the requested name.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters
{
    /// <summary>
    /// The class has no fields, so instances need no setup and can be called in any order. Separate
    /// instances and separate calls return catalogues with the same entries but distinct objects.
    /// </summary>
    public class HartParameters
    {
        /// <summary>
        /// Each get runs GetParameters, so two reads give two different lists. If code keeps the
        /// result and edits it, for example by changing an entry's DataSize, only its own copy
        /// changes. The lookups below read a fresh list and will not see that edit. When iterating
        /// several times, read the property once into a local to avoid rebuilding the whole list
        /// each time.
        /// </summary>
        public List<HartDeviceParameter> HartDeviceParameters
        {
            get
            {
                // Delegating here keeps the property and the method returning identical content,
                // because the entries are defined only in GetParameters.
                return GetParameters();
            }
        }

        /// <summary>
        /// Returns a new list on every call, in the fixed order written below, and both lookups
        /// search in that order. Every Int entry uses a DataSize of 1, every Unsigned entry 2 and
        /// every Float entry 4. The three Ascii identity fields at the top set 4, 4 and 1. The
        /// other Ascii entries, the Variant entry and all Bcd entries except Release date set no
        /// DataSize, so they keep whatever default HartDeviceParameter gives them. Release date is
        /// the one Bcd entry sized at 3.
        /// </summary>
        public List<HartDeviceParameter> GetParameters()
        {
            // The lookups compare the requested name against each entry's ID with Equals, so any
            // text that ends up in ID must be matched exactly, spacing included. Note that the
            // Main assy part no. string ends with a space. Tag is the only entry with
            // IsPacedASCIIString set, and Loop Current Mode is the only Variant entry. Adding an
            // entry here makes it visible to both lookups at once. Placing it before an entry with
            // the same ID would change which one they return.
            return new List<HartDeviceParameter>
            {
                new HartDeviceParameter("DeviceType", Datatype.Ascii){ DataSize = 4 },
                new HartDeviceParameter("DeviceID", Datatype.Ascii){ DataSize = 4 },
                new HartDeviceParameter("DevRev", Datatype.Ascii){ DataSize = 1 },
                new HartDeviceParameter("Option built-in verification", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Option display", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Communication type", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Pulse/Status output mode", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Option analog input", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Model type", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Built-in verification target", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Built-in verification exe", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Built-in verification status", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Built-in verification select", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Built-in verification result", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Sensor circuit result", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Signal processing circuit result", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Calculation circuit result", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Alarm check result", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Alarm history check result", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Display test", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Test exe", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Analog output test", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Pulse output test", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Status output test", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Sensor MS code 1", Datatype.Ascii),
                new HartDeviceParameter("Sensor MS code 2", Datatype.Ascii),
                new HartDeviceParameter("Sensor MS code 3", Datatype.Ascii),
                new HartDeviceParameter("Sensor MS code 4", Datatype.Ascii),
                new HartDeviceParameter("Sensor MS code 5", Datatype.Ascii),
                new HartDeviceParameter("Sensor MS code 6", Datatype.Ascii),
                new HartDeviceParameter("Transmitter MS code 1", Datatype.Ascii),
                new HartDeviceParameter("Transmitter MS code 2", Datatype.Ascii),
                new HartDeviceParameter("Transmitter MS code 3", Datatype.Ascii),
                new HartDeviceParameter("Transmitter MS code 4", Datatype.Ascii),
                new HartDeviceParameter("Transmitter MS code 5", Datatype.Ascii),
                new HartDeviceParameter("Transmitter MS code 6", Datatype.Ascii),
                new HartDeviceParameter("Tag", Datatype.Ascii){ IsPacedASCIIString = true },
                new HartDeviceParameter("Long tag", Datatype.Ascii),
                new HartDeviceParameter("Sensor style code", Datatype.Ascii),
                new HartDeviceParameter("Transmitter style code", Datatype.Ascii),
                new HartDeviceParameter("Sensor serial no.", Datatype.Ascii),
                new HartDeviceParameter("Transmitter serial no.", Datatype.Ascii),
                new HartDeviceParameter("Main assy part no. ", Datatype.Ascii),
                new HartDeviceParameter("Sensor assy part no.", Datatype.Ascii),
                new HartDeviceParameter("HMI assy part no.", Datatype.Ascii),
                new HartDeviceParameter("Detector assy part no.", Datatype.Ascii),
                new HartDeviceParameter("Nominal size", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Body type", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Sensor type", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("K factor", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("K factor unit", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Release date", Datatype.Bcd ){DataSize = 3},
                new HartDeviceParameter("Operation time", Datatype.Ascii),
                new HartDeviceParameter("Software revision", Datatype.Ascii),
                new HartDeviceParameter("Hardware revision", Datatype.Ascii),
                new HartDeviceParameter("Aux input (mA)", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Write protect", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Enable write", Datatype.Ascii),
                new HartDeviceParameter("Current role", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Enter_PIN", Datatype.Ascii),
                new HartDeviceParameter("Loop Current Mode", Datatype.Variant),
                new HartDeviceParameter("PV Fixed Current Level", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("TLA", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Signal level", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Noise balance mode", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Noise ratio (auto)", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Noise ratio (manual)", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Latch exe", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch switch", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch alarm", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch date", Datatype.Bcd),
                new HartDeviceParameter("Latch time", Datatype.Bcd),
                new HartDeviceParameter("Latch operation time", Datatype.Ascii),
                new HartDeviceParameter("Latch vortex frequency", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Latch velocity", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Latch sampling frequency", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Latch noise ratio", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Latch TP2 data 1", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 2", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 3", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 4", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 5", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 6", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 7", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 8", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 9", Datatype.Bcd),
                new HartDeviceParameter("Latch TP2 data 10", Datatype.Bcd),
                new HartDeviceParameter("Latch P data 1", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 2", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 3", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 4", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 5", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 6", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 7", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 8", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 9", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch P data 10", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Tuning at zero exe", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Tuning at zero status", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch basic band", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch max band", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch noise band 1", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch noise band 2", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Latch basic+0 band amp a", Datatype.Unsigned){ DataSize = 2},
                new HartDeviceParameter("Latch basic+0 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+0 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+0 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+1 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+1 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+1 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+1 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+2 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+2 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+2 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+2 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+3 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+3 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+3 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+3 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+4 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+4 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+4 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+4 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+5 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+5 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+5 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+5 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+6 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+6 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+6 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+6 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+7 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+7 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+7 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+7 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+8 band amp a", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+8 band amp b", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+8 band amp c", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Latch basic+8 band amp njls", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Prognosis execution", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Prognosis period", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Prognosis select", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Prognosis type", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Prognosis start time", Datatype.Bcd),
                new HartDeviceParameter("Prognosis stop time", Datatype.Bcd),
                new HartDeviceParameter("Prognosis level", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Prognosis alarm time", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Logging data coef", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Logging data 1", Datatype.Bcd),
                new HartDeviceParameter("Logging data 2", Datatype.Bcd),
                new HartDeviceParameter("Logging data 3", Datatype.Bcd),
                new HartDeviceParameter("Logging data 4", Datatype.Bcd),
                new HartDeviceParameter("Logging data 5", Datatype.Bcd),
                new HartDeviceParameter("Logging data 6", Datatype.Bcd),
                new HartDeviceParameter("Logging data 7", Datatype.Bcd),
                new HartDeviceParameter("Logging data 8", Datatype.Bcd),
                new HartDeviceParameter("Logging data 9", Datatype.Bcd),
                new HartDeviceParameter("Logging data 10", Datatype.Bcd),
                new HartDeviceParameter("Prognosis estimate time", Datatype.Unsigned){ DataSize = 2 },
                new HartDeviceParameter("Prognosis result", Datatype.Int){ DataSize = 1 },
                new HartDeviceParameter("Prognosis data coef", Datatype.Float){ DataSize = 4 },
                new HartDeviceParameter("Prognosis data 1", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 2", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 3", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 4", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 5", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 6", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 7", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 8", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 9", Datatype.Bcd),
                new HartDeviceParameter("Prognosis data 10", Datatype.Bcd),
                new HartDeviceParameter("Fluid type", Datatype.Int){ DataSize = 1 }
            };
        }

        /// <summary>
        /// Linear search for the Datatype of the entry whose ID equals variablesName. Each call
        /// first builds the full list through HartDeviceParameters, so it costs one complete list
        /// construction plus a scan of up to every entry.
        /// </summary>
        public Datatype GetParameterDataType(string variablesName)
        {
            // Bcd is the fallback when no entry matches. So a Bcd result does not prove the name
            // exists: an unknown name such as "Foo" and a real Bcd entry such as Latch date both
            // return Bcd. Callers that must tell these cases apart should use GetParameter, which
            // returns null for a missing name.
            Datatype dataType = Datatype.Bcd;
            // Reads the property, so this loop walks a list built just for this call; no list kept
            // from an earlier call is consulted.
            foreach (var parameter in HartDeviceParameters)
            {
                // The comparison calls Equals on the entry's ID with variablesName as the
                // argument, so it follows the ID type's Equals behaviour. An entry whose ID was
                // null would throw here instead of being skipped.
                if (parameter.ID.Equals(variablesName))
                {
                    // Only the matched entry's ValueType is taken. Its DataSize and other settings
                    // are ignored by this method.
                    dataType = parameter.ValueType;
                    // Stops at the first match. If two entries ever shared an ID, the one earlier
                    // in GetParameters order would decide the type and the later one would never
                    // be read.
                    break;
                }
            }
            // Returns either the matched entry's ValueType or the Bcd fallback. An unmatched name
            // never throws; it quietly yields Bcd.
            return dataType;
        }

        /// <summary>
        /// Runs the same scan as GetParameterDataType but returns the whole entry, with its
        /// DataSize, ValueType and IsPacedASCIIString. It returns null when no ID matches. The
        /// entry comes from a list built for this call, so changing it affects no other caller and
        /// no later lookup.
        /// </summary>
        public HartDeviceParameter GetParameter(string variablesName)
        {
            // Null is the not-found result. Callers must check for it before reading DataSize or
            // ValueType, or they will hit a null reference.
            HartDeviceParameter parameter = null;
            // Each call rebuilds the catalogue through the property. Two lookups of the same name
            // therefore return different object instances with the same settings, and reference
            // comparison between them will not find them equal.
            foreach (var devParameter in HartDeviceParameters)
            {
                // Uses the same exact Equals test as GetParameterDataType, so a name found here is
                // also found there, and both methods return information from the same entry
                // position.
                if (devParameter.ID.Equals(variablesName))
                {
                    // Keeps a reference to the matched entry from this call's list. That list is
                    // not stored anywhere else, so the entry belongs to the caller once returned.
                    parameter = devParameter;
                    // Stopping here means later entries with the same ID can never be returned, so
                    // entry order in GetParameters decides the result.
                    break;
                }
            }
            // Returns the matched entry or null. Unlike GetParameterDataType, no default is
            // substituted, so a missing name is always distinguishable from a real entry.
            return parameter;
        }
    }
}
