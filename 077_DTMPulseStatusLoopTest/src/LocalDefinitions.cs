/*
 * Holds the COM class ID and ProgId that are applied as attributes to modPulseStatusLoopTest;
 * changing either changes how COM clients find the module.
 */
using System.Configuration.Install;
using System.IO.Ports;
using System.Windows.Forms;

using ModuleBaseActiveX;
using SDKTYPELIBLib;
using BelneDor;

namespace DTMPulseStatusLoopTest
{
	#region Local Class and enum definitions
	public class LocalDefinitions
	{
		public const string DTM_CLASSID = "8B4BAA3C-A9B4-442f-A9FB-74ABCA58D021";
		public const string DTM_PROGID = "DTMPulseStatusLoopTest.modPulseStatusLoopTest";

	}

	#endregion

}
