/*
 * Maps write-command keys to readable parameter names. GetWriteCmdParameters fills the dictionary
 * on its first call and returns that same instance on every later call on the object, so changes a
 * caller makes to it are seen by later callers. Keys follow the form "CmdWrite_<number>_<number>"
 * and use the default case-sensitive, ordinal string comparison.
 */
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART
{
    public class StandardVFWriteCmdParametersDictionary
    {
        /// <summary>
        /// Null until the first GetWriteCmdParameters call, which builds and caches it.
        /// </summary>
        private Dictionary<string, string> writeCmdParameters;
        public Dictionary<string, string> GetWriteCmdParameters()
        {
            // Lazy initialisation: the entries are added once per instance, on the first request.
            if (writeCmdParameters == null)
            {
                // add parameters
                writeCmdParameters = new Dictionary<string, string>();
                // Dictionary.Add throws ArgumentException on a duplicate key, so every new key
                // added here must differ from the 29 existing ones.
                writeCmdParameters.Add("CmdWrite_170_11500", "Verification mode");
                writeCmdParameters.Add("CmdWrite_170_11501", "Verification Execution");
                writeCmdParameters.Add("CmdWrite_170_11502", "Verification No");
                writeCmdParameters.Add("CmdWrite_170_9500", "LCD test");
                writeCmdParameters.Add("CmdWrite_252_1", "Enter Service Mode");
                writeCmdParameters.Add("CmdWrite_160_1", "Leave Service Mode");
                writeCmdParameters.Add("CmdWrite_253_4147", "Enter Factory Mode");
                writeCmdParameters.Add("CmdWrite_253_0", "Leave Factory Mode");
                writeCmdParameters.Add("CmdWrite_170_13100", "Test release time");
                writeCmdParameters.Add("CmdWrite_178_13103", "Test mode");
                writeCmdParameters.Add("CmdWrite_182_13204", "AO1 test value");
                writeCmdParameters.Add("CmdWrite_182_13207", "AO2 test value");
                writeCmdParameters.Add("CmdWrite_170_6300", "AI function");
                writeCmdParameters.Add("CmdWrite_170_4110", "Pulse status output 1 mod");
                writeCmdParameters.Add("CmdWrite_171_13205", "P1 test value");
                writeCmdParameters.Add("CmdWrite_170_4211", "Pulse status output 2 mod");
                writeCmdParameters.Add("CmdWrite_171_13208", "P2 test value");
                writeCmdParameters.Add("CmdWrite_170_4210", "Pulse status out 2 active pulse mode");
                writeCmdParameters.Add("CmdWrite_170_4215", "Pulse output 2 rate unit");
                writeCmdParameters.Add("CmdWrite_182_4216", "Pulse output 2 rate value");
                writeCmdParameters.Add("CmdWrite_170_4214", "Pulse output 2 width");
                writeCmdParameters.Add("CmdWrite_170_2204", "Select flow sensor");
                writeCmdParameters.Add("CmdWrite_224_33111", "Calib low MF");
                writeCmdParameters.Add("CmdWrite_224_33110", "Calib high MF");
                writeCmdParameters.Add("CmdWrite_215_31411", "Adj Inp");
                writeCmdParameters.Add("CmdWrite_216_31412", "Adj timer");
                writeCmdParameters.Add("CmdWrite_215_31410", "Adj Exe");
                writeCmdParameters.Add("CmdWrite_250_15101", "Enable write 10min");
                writeCmdParameters.Add("CmdWrite_251_15102", "New password");
            }


            // The cached dictionary itself is returned, not a copy.
            return writeCmdParameters;
        }
    }
}
