/*
 * Holds the class ID and ProgID string constants for the alerts module.
 */
namespace DTMEjxTORSADEXModule.DG6Alerts
{
	public class LocalDefinitions
	{
		public const string DTM_CLASSID = "6F101767-DBFB-43ad-B85B-75104F3F72FE";
		public const string DTM_PROGID = "DTMEjxTORSADEXModule.modTORSADEXAlerts";

		
	}
}
