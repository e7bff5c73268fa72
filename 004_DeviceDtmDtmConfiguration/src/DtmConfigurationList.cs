/*
 * Loads the supported-device entries from an XML file next to the executing assembly when
 * constructed, and answers lookups on them by device type Guid. Initialize uses the US file under
 * Config\HART and tries the JP file only when the US file is absent. Each child of every
 * SupportedDevices element becomes one DtmConfigurationItem. Both lookups scan the list in order
 * and take the first entry whose identity id equals the Guid.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using System.Xml;
using Fdt.Dtm.CommonComponent.Contract.Configuration;

namespace DeviceDtm.Dtm.Configuration
{
    /// <summary>
    /// Class that stores All DeviceType Dtm Configuration entries
    /// </summary>
    public class DtmConfigurationList
    {
        /// <summary>
        /// Left empty if loading fails before it is assigned, so later lookups find no match.
        /// </summary>
        public List<DtmConfigurationItem> list { private set; get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DtmConfigurationList()
        {
            Initialize();
        }

        /// <summary>
        /// Get DTM RootPath
        /// </summary>
        /// <returns></returns>
        public string GetRootPath()
        {
            try
            {
                // The root is the module location with the module's file name removed, so a
                // location ending in \bin\Dtm.dll gives a root ending in \bin\, trailing backslash
                // included. Replace removes every occurrence of the name, not only the final one.
                string modulePath = Assembly.GetExecutingAssembly().Location;
                string moduleName = Assembly.GetExecutingAssembly().ManifestModule.Name;
                string RootPath = modulePath.Replace(moduleName, "");
                return RootPath;
            }
            catch (Exception)
            {
                // With an empty root, the paths built in Initialize begin with \Config and are
                // resolved from the root of the current drive.
                return "";
            }
        }

        void Initialize()
        {
            try
            {
                // load XML file
                XmlDocument doc = new XmlDocument();
                // The root is recomputed for each use. If the JP fallback is missing as well, Load
                // throws and the catch below runs.
                if (File.Exists(GetRootPath() + @"\Config\HART\SupportedDevicesUS.xml"))
                {
                    doc.Load(GetRootPath() + @"\Config\HART\SupportedDevicesUS.xml");
                }
                else
                {
                    doc.Load(GetRootPath() + @"\Config\HART\SupportedDevicesJP.xml");
                }
                // Matches by tag name anywhere in the document, so SupportedDevices elements at
                // any depth contribute entries.
                XmlNodeList nodeList = doc.GetElementsByTagName("SupportedDevices");
                // intialize
                list = new List<DtmConfigurationItem>();

                // store DtmConfigurationItem to DtmConfigurationList
                DtmConfigurationItem item;
                foreach (XmlNode node in nodeList)
                {
                    // Every child node is read as an entry. A child that lacks one of the nine
                    // attributes, or a comment or text node whose Attributes is null, throws. That
                    // entry and all later ones are dropped, and entries already added are kept.
                    foreach (XmlNode childNode in node)
                    {
                        String sModel = childNode.Attributes.GetNamedItem("model").Value;
                        String sVendor = childNode.Attributes.GetNamedItem("vendor").Value;
                        String sVendorId = childNode.Attributes.GetNamedItem("vendorId").Value;
                        String sDevRev = childNode.Attributes.GetNamedItem("revision").Value;
                        String sDeviceId = childNode.Attributes.GetNamedItem("deviceId").Value;
                        String sIdentityInfoId = childNode.Attributes.GetNamedItem("identityId").Value;
                        String sDatasetFormatId = childNode.Attributes.GetNamedItem("datasetId").Value;
                        String sClassification = childNode.Attributes.GetNamedItem("classification").Value;
                        String sDeviceType = childNode.Attributes.GetNamedItem("deviceType").Value;
                    
                        item = new DtmConfigurationItem(
                            sIdentityInfoId, sModel, sVendor, sVendorId, sDevRev, sDatasetFormatId, sDeviceId, sDeviceType, sClassification);

                        list.Add(item);
                    }
                }
            }
            catch (Exception)
            {
                // Only runs its body when the failure happened before the list was created, for
                // example when the file is missing or is not well-formed XML.
                if (list == null)
                {
                    list = new List<DtmConfigurationItem>();
                }
            }
        }

        /// <summary>
        /// Get Physical Device ID and IdentityInfo for the specified Device TypeId
        /// </summary>
        /// <param name="deviceTypeId"></param>
        /// <param name="physicalDevId"></param>
        /// <param name="identityInfo"></param>
        public void GetIdentityInfo(Guid deviceTypeId, out string physicalDevId, out IdentityInfo identityInfo)
        {
            // These are the outputs when no entry matches: an empty id and a null identity.
            physicalDevId = "";
            identityInfo = null;

            foreach(DtmConfigurationItem item in list)
            {
                // The first match wins, so if two XML entries share an identity Guid, the earlier
                // one is returned.
                if (item.GetIdentityInfo().Id == deviceTypeId)
                {
                    physicalDevId = item.DeviceId;
                    identityInfo = item.GetIdentityInfo();
                    break;
                }
            }
        }


        /// <summary>
        /// Get DtmConfigurationItem for the specified Device TypeId
        /// </summary>
        /// <param name="deviceTypeId"></param>
        /// <param name="dtmConfigItem"></param>
        public void GetItem(Guid deviceTypeId, out DtmConfigurationItem dtmConfigItem)
        {
            // Stays null when no entry has this Guid, so callers have to check it before use.
            dtmConfigItem = null;

            foreach (DtmConfigurationItem item in list)
            {
                if (item.GetIdentityInfo().Id == deviceTypeId)
                {
                    dtmConfigItem = item;
                    break;
                }
            }
        }
    }
}
