/*
 * Lazily builds and caches a dictionary that maps write-command keys to readable labels. The first
 * call to GetWriteCmdParameters fills the private field, and every later call returns that same
 * instance. The entries are therefore built at most once per object, and any change a caller makes
 * to the returned dictionary is seen by later callers of the same object.
 */
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters
{
    public class WriteCmdParametersDictionary
    {
        /// <summary>
        /// Null until the first GetWriteCmdParameters call; after that it holds the one shared
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> writeCmdParameters;
        public Dictionary<string, string> GetWriteCmdParameters()
        {
            // This null check keeps the entries from being added twice; without it a second call
            // would Add the same keys again and throw ArgumentException.
            if (this.writeCmdParameters == null)
            {
                this.writeCmdParameters = new Dictionary<string, string>();
                // Every key starts with "CmdWrite_" followed by one or two underscore-separated
                // numbers; "CmdWrite_186" and "CmdWrite_40" are the only keys with a single
                // number. A duplicate key here would throw on the first call.
                this.writeCmdParameters.Add("CmdWrite_141_8003", "Built-in verification select");
                this.writeCmdParameters.Add("CmdWrite_141_8000", "Built-in verification exe");
                this.writeCmdParameters.Add("CmdWrite_143_8001", "Built-in verification target");
                this.writeCmdParameters.Add("CmdWrite_141_5040", "Display test");
                this.writeCmdParameters.Add("CmdWrite_143_5000", "Test exe");
                this.writeCmdParameters.Add("CmdWrite_155_5001", "Analog output test");
                this.writeCmdParameters.Add("CmdWrite_155_5003", "Pulse output test");
                this.writeCmdParameters.Add("CmdWrite_141_5005", "Status output test");
                this.writeCmdParameters.Add("CmdWrite_250_20120", "Enable write");
                this.writeCmdParameters.Add("CmdWrite_141_20210", "Current role");
                this.writeCmdParameters.Add("CmdWrite_180_20220", "Enter_PIN");
                this.writeCmdParameters.Add("CmdWrite_186", "Service Mode");
                this.writeCmdParameters.Add("CmdWrite_155_24014", "TLA");
                this.writeCmdParameters.Add("CmdWrite_155_24011", "Signal level");
                this.writeCmdParameters.Add("CmdWrite_141_24016", "Noise balance mode");
                this.writeCmdParameters.Add("CmdWrite_155_24019", "Noise ratio (manual)");
                this.writeCmdParameters.Add("CmdWrite_141_11000", "Latch exe");
                this.writeCmdParameters.Add("CmdWrite_141_11001", "Latch switch");
                this.writeCmdParameters.Add("CmdWrite_141_24021", "Tuning at zero exe");
                this.writeCmdParameters.Add("CmdWrite_141_9000", "Prognosis execution");
                this.writeCmdParameters.Add("CmdWrite_131_9002", "Prognosis period");
                this.writeCmdParameters.Add("CmdWrite_141_9001", "Prognosis select");
                this.writeCmdParameters.Add("CmdWrite_155_9007", "Prognosis level");
                this.writeCmdParameters.Add("CmdWrite_131_9009", "Prognosis alarm time");
                this.writeCmdParameters.Add("CmdWrite_141_9012", "Prognosis type");
                this.writeCmdParameters.Add("CmdWrite_40", "PV Fixed Current Level");
            }

            return this.writeCmdParameters;

        }
    }
}
