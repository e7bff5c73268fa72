/*
 * Read-only diagnostic entry: label, help and alarm texts with its current Status.
 */
using System;
namespace QualeNor.DeviceStatus.Model
{
    public abstract class DiagnosticItem
    {
        public abstract String Label { get;}
        public abstract String Help { get;}
        public abstract String Alarm { get;}
        public abstract Status Status { get;}
    }
}
