/*
 * Logging contract for subclasses: Start with a folder and base file name, Write entries, then
 * Stop.
 */
namespace Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog
{
    public abstract class TraceLogger
    {
        public bool Enable { get; set; }

        public abstract void Start(string folderPath, string fileName);

        public abstract void Stop();

        public abstract void Write(string log);        
    }
}
