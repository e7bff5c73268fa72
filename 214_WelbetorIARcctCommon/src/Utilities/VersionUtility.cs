using System.Collections.Generic;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    /// <summary>
    /// Version utility.
    /// </summary>
    public static class VersionUtility
    {
        /// <summary>
        /// Gets DTM information.
        /// </summary>
        /// <param name="deviceDtmInformation">Device DTM information.</param>
        /// <returns>RCCT DTM information.</returns>
        public static RcctDtmInfo GetDtmInformation(string deviceDtmInformation)
        {
            RcctDtmInfo dtm = null;
            // The model name is the text before the first space. A null argument throws here.
            string[] deviceInformation = deviceDtmInformation.Split(' ');
            switch (deviceInformation[0])
            {
                case "ROTAMASS3":
                    dtm = new RcctDtmInfo { DeviceRevision = "RCCT3", DeviceTypeId = "0x0042" };
                    break;
                case "ROTAMASS4":
                    dtm = new RcctDtmInfo { DeviceRevision = "RCCT4", DeviceTypeId = "0x3760" };
                    break;
                // Any model not recognised is treated as the ROTAMASS4 type, including an empty
                // string.
                default:
                    dtm = new RcctDtmInfo { DeviceRevision = "RCCT4", DeviceTypeId = "0x3760" };
                    break;
            }

            return dtm;
        }

        /// <summary>
        /// Gets standard concentration measurement support.
        /// </summary>
        /// <param name="deviceTypeId">Device id.</param>
        /// <returns>Supported concentration measurement lists.</returns>
        public static List<int> GetStandardConcentrationMeasurementSupport(string deviceTypeId)
        {
            List<int> supportedMeasurements = new List<int>();
            // Trim allows padded ids. An unknown id gives an empty list, not null.
            switch (deviceTypeId.Trim())
            {
                case "0x0042":
                    supportedMeasurements.Add(2);
                    break;
                case "0x3760":
                    supportedMeasurements.Add(1);
                    break;
            }

            return supportedMeasurements;
        }

        /// <summary>
        /// Gets advanced concentration measurement support.
        /// </summary>
        /// <param name="deviceTypeId">Device type.</param>
        /// <returns>Supported advanced concentration measurement list.</returns>
        public static List<int> GetAdvancedConcentrationMeasurementSupport(string deviceTypeId)
        {
            List<int> supportedMeasurements = new List<int>();
            switch (deviceTypeId.Trim())
            {
                case "0x0042":
                    supportedMeasurements.Add(1);
                    break;
                case "0x3760":
                    supportedMeasurements.Add(2);
                    break;
            }

            return supportedMeasurements;
        }

        /// <summary>
        /// Gets standard concentration parameter resource name.
        /// </summary>
        /// <param name="deviceTypeId">Device type id.</param>
        /// <returns>Standard concentration file name.</returns>
        public static string GetStdConcParameterResourceName(string deviceTypeId)
        {
            // An unknown id returns an empty file name, which callers must treat as no resource.
            string standardConcentrationFileName = "";
            switch (deviceTypeId.Trim())
            {
                case "0x0042":
                    standardConcentrationFileName = "RCCT3StdParameters.xml";
                    break;
                case "0x3760":
                    standardConcentrationFileName = "RCCT4StdParameters.xml";
                    break;
            }

            return standardConcentrationFileName;
        }

        /// <summary>
        /// Gets parameter resource name.
        /// </summary>
        /// <param name="deviceTypeId">Device type id.</param>
        /// <returns>Common concentration file name.</returns>
        public static string GetCommonConcParameterResourceName(string deviceTypeId)
        {
            string commonConcentrationFileName = "";
            switch (deviceTypeId.Trim())
            {
                case "0x0042":
                    commonConcentrationFileName = "RCCT3CommonParameters.xml";
                    break;
                case "0x3760":
                    commonConcentrationFileName = "RCCT4CommonParameters.xml";
                    break;
            }

            return commonConcentrationFileName;
        }

        /// <summary>
        /// Gets advanced concentration parameter resource name.
        /// </summary>
        /// <param name="deviceTypeId">Device type id.</param>
        /// <returns>Advanced concentration file name.</returns>
        public static string GetAdvConcParameterResourceName(string deviceTypeId)
        {
            string advancedConcentrationFileName = "";
            switch (deviceTypeId.Trim())
            {
                case "0x0042":
                    advancedConcentrationFileName = "RCCT3AdvParameters.xml";
                    break;
                case "0x3760":
                    advancedConcentrationFileName = "RCCT4AdvParameters.xml";
                    break;
            }

            return advancedConcentrationFileName;
        }

        /// <summary>
        /// Gets enum unit value from frame work universal unit.
        /// </summary>
        /// <param name="unitIndex">Unit index.</param>
        /// <param name="deviceTypeId">Device type id.</param>
        /// <returns>Enum unit in framework.</returns>
        public static EnumUnit GetEnumUnitValue(uint unitIndex, string deviceTypeId)
        {
            // The V10243 substitution applies only to the untrimmed, exact id "0x0042". The other
            // methods here trim first.
            if (deviceTypeId == "0x0042" && unitIndex == (uint)EnumUnitDDMap.V10243)
            {
                unitIndex = (uint)EnumUnitDDMap.kUnitGCucm;
            }

            // The number is mapped by name: first to an EnumUnitDDMap member, then to the EnumUnit
            // member of the same name. A number with no defined member parses to the number
            // itself, and the second Parse then throws.
            return (EnumUnit)System.Enum.Parse(typeof(EnumUnit), System.Enum.Parse(typeof(EnumUnitDDMap), unitIndex.ToString()).ToString());
        }

        /// <summary>
        /// Gets RCCT device image by device type.
        /// </summary>
        /// <param name="deviceTypeId">Device type Id.</param>
        /// <returns>Device image path.</returns>
        public static string GetRCCTBackgroundImagePath(string deviceTypeId)
        {
            // Unknown ids fall back to the ROTAMASS4 image, the same as "0x3760".
            string imagePath = "/Welbetor.IA.Rcct.Common;component/Resources/rcct4device2.png";
            switch (deviceTypeId.Trim())
            {
                case "0x0042":
                    imagePath = "/Welbetor.IA.Rcct.Common;component/Resources/rcct3device.png";
                    break;
                case "0x3760":
                    imagePath = "/Welbetor.IA.Rcct.Common;component/Resources/rcct4device2.png";
                    break;
            }

            return imagePath;
        }
    }
}
