/*
 * Global logging hook in which Instance holds the active TraceLog. The static constructor sets
 * Instance to NullModbusTraceLog, whose methods do nothing, so log calls are dropped until another
 * implementation is assigned. No code here reads Enable.
 */
namespace Welbetor.IA.VerificationTool.Datatypes.TraceLog
{
    public abstract class TraceLog
    {


        public static TraceLog Instance { get; set; }
        public bool Enable { get; set; }

        protected TraceLog()
        { }

        static TraceLog()
        {
            if (Instance == null)
            {
                Instance = new NullModbusTraceLog();
            }
        }


        public abstract void Start(string fineName);
        public abstract void Stop();
        public abstract void Write(string log);




    }

    public class NullModbusTraceLog : TraceLog
    {
        public override void Start(string fineName)
        {
        }

        public override void Stop()
        {
        }

        public override void Write(string log)
        {
        }
    }
}
