/*
 * Supplies a fixed catalogue of HART device parameters, each pairing a name with a Datatype and,
 * for the Enumerated, Unsigned, PackedAscii and Bitstring entries, a byte size, and answers
 * lookups by name against it. GetParameters builds the catalogue the first time DeviceParameters
 * is read, and the result is kept in a field, so every later read and every lookup works on that
 * same list instance. GetParameter and GetParameterDataType both scan the list from the front and
 * stop at the first entry whose ID equals the requested name. They differ only when nothing
 * matches: the first returns null, the second returns Datatype.Bitstring.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Parameters
{
    /// <summary>
    /// Serves the static parameter table through the IHartParameterProvider contract; the class
    /// holds no device connection, so every answer comes from the hard-coded list below.
    /// </summary>
    public class HartParameters : Welbetor.IA.Dtm.VerificationTool.BL.HART.IHartParameterProvider
    {
        

        /// <summary>
        /// Cache for the catalogue; it stays null until the first read of DeviceParameters fills
        /// it, and is not rebuilt after that.
        /// </summary>
        List<HartDeviceParameter> deviceParameters;
        /// <summary>
        /// Callers receive the cached List itself behind the IList interface, so an Add, Remove or
        /// edit made through this property is seen by every later GetParameter and
        /// GetParameterDataType call on the same instance.
        /// </summary>
        public IList<HartDeviceParameter> DeviceParameters
        {
            get {
               
                // The null check makes construction lazy: the first read pays for building the
                // whole list, and later reads return the stored reference without allocating.
                if (deviceParameters == null)
                {
                    // GetParameters creates a new list on each call, so this assignment is what
                    // gives all callers one shared instance instead of a fresh copy per read.
                    deviceParameters = GetParameters();
                    
                }
                return deviceParameters;
            }
        }

        /// <summary>
        /// Linear search by exact ID, costing one Equals call per entry until a hit; reading
        /// DeviceParameters here is what triggers the lazy build on a first-ever lookup.
        /// </summary>
        public HartDeviceParameter GetParameter(string name)
        {
            // Stays null unless a matching ID is found, so an unknown or misspelled name produces
            // a null result rather than an exception, and callers must check for it.
            HartDeviceParameter parameter = null;
            foreach (HartDeviceParameter paraInfo in DeviceParameters)
            {
                // The comparison is on the entry's ID against the name exactly as given; nothing
                // trims spaces or folds case. Some names contain a double space, such as
                // "Electrode  check AB", and only that exact spelling matches.
                if (paraInfo.ID.Equals(name))
                {
                    parameter = paraInfo;
                    // Stopping at the first hit means list order decides duplicates. "Velocity
                    // Check" is declared twice, once after "Transmitter type" and again near the
                    // end, so this method always returns the earlier entry and the later one is
                    // never reached by name.
                    break;
                }
            }
            return parameter;
        }
        /// <summary>
        /// Same scan as GetParameter but returns only the entry's ValueType, so a caller can choose
        /// how to encode or decode a value without holding the parameter object.
        /// </summary>
        public Datatype GetParameterDataType(string name)
        {
            // Bitstring is the fallback for unknown names. A miss cannot be told apart from a real
            // Bitstring parameter: "VF Module Status" and "no such name" both return
            // Datatype.Bitstring, so callers that need to detect a missing parameter should use
            // GetParameter and test for null.
            Datatype dataType = Datatype.Bitstring;
            foreach (HartDeviceParameter paraInfo in DeviceParameters)
            {
                if (paraInfo.ID.Equals(name))
                {
                    // Takes the type of the first matching entry; for the duplicated "Velocity
                    // Check" both entries are Float, so the result is Float whichever one is hit.
                    dataType = paraInfo.ValueType;
                    break;
                }
            }
            // Either the matched entry's ValueType or the Bitstring default set above; this method
            // never returns null.
            return dataType;
        }

        /// <summary>
        /// Builds the full parameter table in one collection initializer; the order of entries
        /// matters only in that lookups return the first entry with a given name.
        /// </summary>
        private List<HartDeviceParameter> GetParameters()
        {
            // DataSize is set on the Enumerated, Unsigned, PackedAscii and Bitstring entries, with
            // values such as 1 for most enumerations, 2 for DeviceType and the alarm words, 3 for
            // DeviceID, 4 for the electrode checks and some bitstrings, and 8 or 16 for packed
            // strings. Float and Boolean entries leave DataSize at whatever HartDeviceParameter
            // defaults it to. IsPacedASCIIString is set to true on only three PackedAscii entries,
            // "Enable write 10min", "New password" and "Tag number"; the other PackedAscii entries
            // keep that flag's default.
            List<HartDeviceParameter> parameterList = new List<HartDeviceParameter>
            {
                
                new HartDeviceParameter("DeviceType", Datatype.Enumerated){ DataSize = 2},
                new HartDeviceParameter("DeviceID", Datatype.Unsigned) { DataSize = 3 },
                new HartDeviceParameter("DevRev", Datatype.Unsigned) { DataSize = 1 },
                new HartDeviceParameter("Enter Service Mode", Datatype.Boolean),
                new HartDeviceParameter("Leave Service Mode", Datatype.Boolean),
                new HartDeviceParameter("Enter Factory Mode", Datatype.Boolean),
                new HartDeviceParameter("Leave Factory Mode", Datatype.Boolean),
                new HartDeviceParameter("Write protect", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Enable write 10min", Datatype.PackedAscii){DataSize = 8, IsPacedASCIIString=true},
                new HartDeviceParameter("New password", Datatype.PackedAscii){DataSize = 8, IsPacedASCIIString=true},
                new HartDeviceParameter("Verification Execution", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("VF execution max time", Datatype.Float),
                new HartDeviceParameter("VF execution progress", Datatype.Float),
                new HartDeviceParameter("VF execution status", Datatype.Boolean),
                new HartDeviceParameter("Verification No", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("VF check result", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Verification mode", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("VF Operation time", Datatype.PackedAscii){ DataSize = 16},
                new HartDeviceParameter("Diagnostic output", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Magnetic circuit result", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Exciting circuit result", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Calculation circuit result", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Device status result", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Connection status result", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Coil insulation threshold", Datatype.Float),
                new HartDeviceParameter("IEX Compare", Datatype.Float),

                 new HartDeviceParameter("VF alarm 0", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm 1", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm 2", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm 3", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm 4", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm 5", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm 6", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm history 0", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm history 1", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm history 2", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm history 3", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm history 4", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("VF alarm history 5", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("Cable connect status", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Reverse calc result", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("VF Timer", Datatype.Unsigned){DataSize = 2},
                new HartDeviceParameter("Electrode insulation status", Datatype.Enumerated){DataSize = 1},
                new HartDeviceParameter("Coil insulation status", Datatype.Enumerated){DataSize = 1},

                 new HartDeviceParameter("Zero(L) check result", Datatype.Float),
                new HartDeviceParameter("Zero(H) check result", Datatype.Float),
                new HartDeviceParameter("Elec(A) DCV result", Datatype.Float),
                new HartDeviceParameter("Elec(B) DCV result", Datatype.Float),
                new HartDeviceParameter("Adhesive R result", Datatype.Float),
                new HartDeviceParameter("DF(L) flow", Datatype.Float),
                new HartDeviceParameter("DF(H) flow", Datatype.Float),
                new HartDeviceParameter("Iex check result", Datatype.Float),
                new HartDeviceParameter("Vex check result", Datatype.Float),
                new HartDeviceParameter("Adhesive ratio", Datatype.Float),
                new HartDeviceParameter("Iex average 1", Datatype.Float),
                new HartDeviceParameter("Iex average 2", Datatype.Float),
                new HartDeviceParameter("Vpeak excitation on", Datatype.Float),
                new HartDeviceParameter("Vpeak excitation off", Datatype.Float),
                new HartDeviceParameter("Electrode  check AB", Datatype.Unsigned){DataSize =4},
                new HartDeviceParameter("Electrode  check A", Datatype.Unsigned){DataSize =4},
                new HartDeviceParameter("Electrode  check B", Datatype.Unsigned){DataSize =4},

                new HartDeviceParameter("VF Module Status", Datatype.Bitstring){DataSize =2},
                new HartDeviceParameter("Disp install", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Indicator status", Datatype.Bitstring){DataSize = 4},
                new HartDeviceParameter("LCD test", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("VF order flag", Datatype.Enumerated){ DataSize = 1},

                new HartDeviceParameter("IO Type", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("SP Order", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("IO8 Switch", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("IO Type AO1", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("IO Type AO2", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("IO Type PLS1", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("IO Type PLS2", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("IO Type AI", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("AO2 select", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Calorie Span", Datatype.Float),
                new HartDeviceParameter("Loop Current Mode", Datatype.Boolean),
                new HartDeviceParameter("Test release time", Datatype.Enumerated){ DataSize = 1},

                new HartDeviceParameter("Test mode", Datatype.Bitstring){DataSize =4},
                new HartDeviceParameter("AO1 test value", Datatype.Float),
                new HartDeviceParameter("AO2 test value", Datatype.Float),

                new HartDeviceParameter("Pulse status output 1 mod", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("P1 test value", Datatype.Unsigned){DataSize =2},
                new HartDeviceParameter("Pulse status output 2 mod", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("P2 test value", Datatype.Unsigned){DataSize =2},
                
                new HartDeviceParameter("Pulse status out 2 active pulse mode", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Pulse output 2 select", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Pulse output 2 rate unit", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Pulse output 2 rate value", Datatype.Float),
                new HartDeviceParameter("Pulse output 2 width", Datatype.Enumerated){ DataSize = 1},

                new HartDeviceParameter("AI function", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("AI value", Datatype.Float),

                new HartDeviceParameter("Transmitter type", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Velocity Check", Datatype.Float),
                new HartDeviceParameter("Velocity check AO2", Datatype.Float),


                new HartDeviceParameter("Select flow sensor", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Calib low MF", Datatype.Float),
                new HartDeviceParameter("Calib high MF", Datatype.Float),
                new HartDeviceParameter("Adj Inp", Datatype.Boolean),
                new HartDeviceParameter("Adj timer", Datatype.Unsigned){ DataSize = 2},
                new HartDeviceParameter("Adj Exe", Datatype.Enumerated){DataSize =1},

                new HartDeviceParameter("L avg", Datatype.Float),
                new HartDeviceParameter("H avg", Datatype.Float),
                new HartDeviceParameter("iex_output", Datatype.Boolean),

                new HartDeviceParameter("Basic model code", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Suffix Config 1", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Suffix Config 2", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Option 1", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Option 2", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Option 3", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Option 4", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Remote sensor basic model code", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Remote sensor suffix Config 1", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Remote sensor suffix Config 2", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Remote sensor option 1", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Remote sensor option 2", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Remote sensor option 3", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Remote sensor option 4", Datatype.PackedAscii){DataSize =16},

                new HartDeviceParameter("Low MF", Datatype.Float),
                new HartDeviceParameter("Low MF(EDF)", Datatype.Float),
                new HartDeviceParameter("STD MF", Datatype.Float),
                new HartDeviceParameter("FNR MF", Datatype.Float),

                new HartDeviceParameter("Measure mode", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Nominal size unit", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Nominal size", Datatype.Float),
                new HartDeviceParameter("Zero", Datatype.Float),
                new HartDeviceParameter("Main board revision", Datatype.PackedAscii){DataSize =8},
                new HartDeviceParameter("Sensor board revision", Datatype.PackedAscii){DataSize =8},
                new HartDeviceParameter("Indicator board revision", Datatype.PackedAscii){DataSize =8},
                new HartDeviceParameter("Tag number", Datatype.PackedAscii){DataSize =8, IsPacedASCIIString=true},
                new HartDeviceParameter("Transmitter serial NO", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Flow sensor serial NO", Datatype.PackedAscii){DataSize =16},
                new HartDeviceParameter("Operation time", Datatype.PackedAscii){DataSize =16},

                new HartDeviceParameter("PV flow select", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Velocity flow span", Datatype.Float),
                new HartDeviceParameter("Velocity flow unit", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Velocity flow damping AO/frequency", Datatype.Float),
                new HartDeviceParameter("Volume flow span", Datatype.Float),
                new HartDeviceParameter("Volume flow unit", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Time unit", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Volume flow damping AO/frequency", Datatype.Float),
                new HartDeviceParameter("Mass flow span", Datatype.Float),
                new HartDeviceParameter("Mass flow unit", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Mass flow damping AO/frequency", Datatype.Float),
                new HartDeviceParameter("Flow noise damping", Datatype.Float),
                new HartDeviceParameter("Flow noise span", Datatype.Float),
                new HartDeviceParameter("Velocity Check", Datatype.Float),
                new HartDeviceParameter("DC noise cut", Datatype.Enumerated){ DataSize = 1},
                new HartDeviceParameter("Sensor type", Datatype.Enumerated){ DataSize = 1},

            };

            // Returns a new list on each call; DeviceParameters stores the first one so that this
            // runs only once per instance.
            return parameterList;
        }

    }
}
