/*
 * Declares a device reader that adds nothing beyond DeviceReader's behavior.
 */
using SDKTYPELIBLib;
using BelneDor;

namespace DTMLoopTestModule
{
	public class EJAReader: DeviceReader
	{
		public EJAReader()
		{
		}
	}
}
