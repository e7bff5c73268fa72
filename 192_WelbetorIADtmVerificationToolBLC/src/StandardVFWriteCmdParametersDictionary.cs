/*
 * Builds, on first request, a lookup from write-command keys of the form
 * CmdWrite_<number>_<number> to readable labels, keeps it in a field and hands back that same
 * instance on every later call. Callers share one dictionary, so changes any caller makes to it
 * are seen by all later callers.
 */
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    public class StandardVFWriteCmdParametersDictionary
    {

        /// <summary>
        /// Stays null until the first call to GetWriteCmdParameters fills it; after that it always
        /// refers to the same dictionary.
        /// </summary>
        Dictionary<string, string> writeCmdParameters;

        public Dictionary<string, string> GetWriteCmdParameters()
        {

            // The null check makes filling happen at most once per instance; later calls skip
            // straight to the return.
            if (writeCmdParameters == null)
            {

                writeCmdParameters = new Dictionary<string, string>();

                // Dictionary.Add throws ArgumentException on a repeated key, so every key below
                // must be unique or the first call fails with a partly filled dictionary.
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
                // Labels are free text and may repeat; only keys must be distinct.
                writeCmdParameters.Add("CmdWrite_251_15102", "New password");
            }

            // Returns the cached reference itself rather than a copy.
            return writeCmdParameters;

        }

    }
}
