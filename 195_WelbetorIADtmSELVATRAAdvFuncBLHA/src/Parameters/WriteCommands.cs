/*
 * Supplies the lookup table that ties each write-command key to a HART command object. Keys follow
 * the pattern CmdWrite_<command>[_<id>], and the symbol passed to each command names the same
 * command number. Most entries wrap a parameter ID in a WriteWithParameterIdCommand; the rest use
 * packed-ASCII, request-less or plain write command types.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters
{
    public class WriteCommands
    {
        /// <summary>
        /// Builds a fresh dictionary with new command instances on every call. Callers never share
        /// command objects across calls, and changes to one returned table don't affect the next.
        /// </summary>
        public Dictionary<string, WriteCommand> GetWriteCommands()
        {
            // Adding a key that already exists makes the initializer throw ArgumentException at
            // run time. The second number in a key is not always a constructor argument:
            // CmdWrite_250_20120 passes 6 to WritePackedASCIICommand, and CmdWrite_180_20220
            // passes no number. Every WriteWithParameterIdCommand entry does receive its key's
            // number, so CmdWrite_131_9002 gives ExecCommand131 with 9002.
            return new Dictionary<string, WriteCommand>()
            {
                {"CmdWrite_141_8003",                   new WriteWithParameterIdCommand("ExecCommand141", 8003, true)},
                {"CmdWrite_141_8000",                   new WriteWithParameterIdCommand("ExecCommand141", 8000, true)},
                {"CmdWrite_143_8001",                   new WriteWithParameterIdCommand("ExecCommand143", 8001, true)},
                {"CmdWrite_141_5040",                   new WriteWithParameterIdCommand("ExecCommand141", 5040, true)},
                {"CmdWrite_143_5000",                   new WriteWithParameterIdCommand("ExecCommand143", 5000, true)},
                {"CmdWrite_155_5001",                   new WriteWithParameterIdCommand("ExecCommand155", 5001, true)},
                {"CmdWrite_155_5003",                   new WriteWithParameterIdCommand("ExecCommand155", 5003, true)},
                {"CmdWrite_141_5005",                   new WriteWithParameterIdCommand("ExecCommand141", 5005, true)},
                {"CmdWrite_141_9012",                   new WriteWithParameterIdCommand("ExecCommand141", 9012, true)},
                {"CmdWrite_250_20120",                  new WritePackedASCIICommand("ExecCommand250", 6)},
                {"CmdWrite_141_20210",                  new WriteWithParameterIdCommand("ExecCommand141", 20210, true)},
                {"CmdWrite_180_20220",                  new WriteWithoutRequestCommand("ExecCommand180")},
                {"CmdWrite_186",                        new JustWriteCommand("ExecCommand186")},
                {"CmdWrite_155_24014",                  new WriteWithParameterIdCommand("ExecCommand155", 24014, true)},
                {"CmdWrite_155_24011",                  new WriteWithParameterIdCommand("ExecCommand155", 24011, true)},
                {"CmdWrite_141_24016",                  new WriteWithParameterIdCommand("ExecCommand141", 24016, true)},
                {"CmdWrite_155_24019",                  new WriteWithParameterIdCommand("ExecCommand155", 24019, true)},
                {"CmdWrite_141_11000",                  new WriteWithParameterIdCommand("ExecCommand141", 11000, true)},
                {"CmdWrite_141_11001",                  new WriteWithParameterIdCommand("ExecCommand141", 11001, true)},
                {"CmdWrite_141_24021",                  new WriteWithParameterIdCommand("ExecCommand141", 24021, true)},
                {"CmdWrite_141_9000",                   new WriteWithParameterIdCommand("ExecCommand141", 9000, true)},
                {"CmdWrite_131_9002",                   new WriteWithParameterIdCommand("ExecCommand131", 9002, true)},
                {"CmdWrite_141_9001",                   new WriteWithParameterIdCommand("ExecCommand141", 9001, true)},
                {"CmdWrite_155_9007",                   new WriteWithParameterIdCommand("ExecCommand155", 9007, true)},
                {"CmdWrite_131_9009",                   new WriteWithParameterIdCommand("ExecCommand131", 9009, true)},
                {"CmdWrite_131_20401",                  new WriteWithParameterIdCommand("ExecCommand131", 20401, true)},
                {"CmdWrite_40",                         new JustWriteCommand("ExecCommand40")},
            };
        }
    }
}
