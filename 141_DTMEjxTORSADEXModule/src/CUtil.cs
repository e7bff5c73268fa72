/*
 * Provides a shared trace logger that appends timestamped lines to one fixed log file, and a
 * process-wide flag for a non-SI unit filter. CheckForNonSIUnitFilterRegion must run before
 * NON_SI_UNIT_FILTER_STATUS is read: it takes the user's nation from the Windows geo ID, or the
 * current region's three-letter ISO name if that call throws, maps it to a two-letter code, and
 * sets the flag only for JP.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Resources;

namespace DTMEjxTORSADEXModule
{
	public class Cutil
	{
		// Error logging
		static public void TRACE(string TraceMessage)
		{
			// Locking on the type lets only one thread at a time open the file in append mode and
			// write to it.
			lock(typeof(Cutil)){
				StreamWriter tw = new StreamWriter("C:\\EJX110TORSADEX_LogFile.txt", true);
				tw.WriteLine("[" + DateTime.Now.ToLocalTime().ToString() + "] : " + TraceMessage);
				tw.Close();
			}
		}

		public static bool NON_SI_UNIT_FILTER_STATUS
		{
			get
			{
				return m_bIsNonSIFilterActive;
			}
		}
		[DllImport("kernel32.dll")]
		public static extern int GetUserGeoID(int geoClass);

		public static void CheckForNonSIUnitFilterRegion()
		{
			string strSystemRegionID = "";
			try
			{
				int GEOCLASS_NATION = 16;
				// Formats as uppercase hex with at least two digits, so a geo ID of 0x7A becomes
				// "0X7A"; an ID needing three hex digits matches no case and maps to US.
				strSystemRegionID = "0X" + GetUserGeoID(GEOCLASS_NATION).ToString("X2");
			}
			catch
			{
				RegionInfo zDRANOTRORegInfo = RegionInfo.CurrentRegion;
				strSystemRegionID = zDRANOTRORegInfo.ThreeLetterISORegionName;
			}
			// Resetting first means a repeated call reflects the current region rather than an
			// earlier result.
			m_bIsNonSIFilterActive = false;
			if(GetRegionName(strSystemRegionID).Trim().Equals("JP"))
				m_bIsNonSIFilterActive = true;
		}

		private static string GetRegionName(string regionID)
		{
			string filterRegionName = "US";
			switch(regionID.ToUpper())
			{
				case "0X7A":	// 0X7A -- Japan
				case "JPN":
				case "JP":
					filterRegionName = "JP";
					break;
				case "0X2D":	// 0X2D -- China
				case "CHN":
				case "CN":
					filterRegionName = "CN";
					break;
				case "0X5E":	// 0X5E -- Germany
				case "DEU":
				case "DE":
					filterRegionName = "DE";
					break;
				case "0XF4":	// 0XF4 -- United States
				case "USA":
				case "US":
					filterRegionName = "US";
					break;
				default:
					filterRegionName = "US";
					break;
			}
			return filterRegionName;
		}

		private static bool	m_bIsNonSIFilterActive = false;		// false - to Load all 
		public static string KEY_NON_SI_UNIT = "NON_SI_UNIT";
	}
}
