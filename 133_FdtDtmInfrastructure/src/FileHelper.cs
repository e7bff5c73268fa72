/*
 * Finds the ProcessData.cfg to load for a device type by looking up its GUID in a
 * supported-devices XML list under Config\HART beside the executing assembly. The first existing
 * list among SupportedDevicesUS.xml, SupportedDevicesJP.xml and SupportedDevices.xml is read; a
 * matching entry's deviceId selects a subfolder, and no match falls back to a file next to the
 * assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Fdt.Dtm.Infrastructure
{
    public static class FileHelper
    {
        public static string GetProcessDataCfgPath(Guid activeDeviceTypeGuid)
        {
            var executingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var workingFolder = Path.Combine(executingPath, "Config", "HART");

            var supportedDevicesPath = Path.Combine(workingFolder, "SupportedDevices.xml");
            var supportedDevicesUSPath = Path.Combine(workingFolder, "SupportedDevicesUS.xml");
            var supportedDevicesJPPath = Path.Combine(workingFolder, "SupportedDevicesJP.xml");

            var doc = new XmlDocument();
            // With no XmlResolver, the loader does not resolve external entities or DTDs.
            doc.XmlResolver = null;
            if (File.Exists(supportedDevicesUSPath))
            {
                doc.Load(supportedDevicesUSPath);
            }
            else if (File.Exists(supportedDevicesJPPath))
            {
                doc.Load(supportedDevicesJPPath);
            }
            else
            {
                doc.Load(supportedDevicesPath);
            }

            XmlNodeList xnList = doc.GetElementsByTagName("SupportedDevices");
            foreach (XmlNode xn in xnList)
            {
                foreach (XmlNode xe in xn)
                {
                    if (xe.Attributes != null)
                    {
                        // Every child element must carry an identityId that Guid.Parse accepts;
                        // otherwise the search throws before later entries are checked.
                        var id = Guid.Parse(xe.Attributes.GetNamedItem("identityId").Value);
                        if (id == activeDeviceTypeGuid)
                        {
                            var deviceId = xe.Attributes.GetNamedItem("deviceId").Value;
                            // Substring(2, 4) takes characters 2 to 5 of deviceId, so "AB1234"
                            // gives folder 1234; ids shorter than six characters throw.
                            return Path.Combine(workingFolder, "000037", deviceId.Substring(2, 4), "ProcessData.cfg");
                        }
                    }
                }
            }

            return Path.Combine(executingPath, "ProcessData.cfg");
        }
    }
}
