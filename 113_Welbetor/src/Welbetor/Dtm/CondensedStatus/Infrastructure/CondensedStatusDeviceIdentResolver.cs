/*
 * Works out a device's type code and revision from the name of an assembly file, then picks the
 * folder that holds its device configuration. The constructor only stores the path. Initialize
 * checks that the file exists, parses its file name, and then chooses the configuration folder in
 * that order, stopping with false at the first step that fails. The three properties hold the
 * results and are only filled once the matching steps have succeeded.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Welbetor.Dtm.CondensedStatus.Infrastructure {

    public class CondensedStatusDeviceIdentResolver {

        /// <summary>
        /// The named groups capture the four characters after "_" as the type code and the next two
        /// as the revision.
        /// </summary>
        private static string Pattern_QualeNorDllName = @"Welbetor.Dtm.QualeNor._(?<DevTypeId>[0-9|a-z|A-Z]{4})(?<DevRev>[0-9|a-z|A-Z]{2}).dll";

        private string assemblyLocation;

        /// <summary>
        /// Set by Initialize and read later by ResolveDeviceConfigDirecoryInfo, so that method
        /// depends on Initialize having run first.
        /// </summary>
        private FileInfo assemblyFileInfo;
        private string strDevTypeId;
        private string strDevRev;
        private DirectoryInfo deviceConfigDirInfo;

        public string StrDevTypeId {
            get {
                return strDevTypeId;
            }
            set {
                strDevTypeId = value;
            }
        }

        public string StrDevRev {
            get {
                return strDevRev;
            }
            set {
                strDevRev = value;
            }
        }

        public DirectoryInfo DeviceConfigDirInfo {
            get {
                return deviceConfigDirInfo;
            }
            set {
                deviceConfigDirInfo = value;
            }
        }

        public CondensedStatusDeviceIdentResolver(string asmLocation) {
            assemblyLocation = asmLocation;
        }

        /// <summary>
        /// Initialize by assembly file location.
        /// </summary>
        public Boolean Initialize() {
            // If the file is missing, this returns false before parsing, and the type, revision
            // and folder keep their previous values.
            assemblyFileInfo = new FileInfo(assemblyLocation);
            if (!assemblyFileInfo.Exists) {
                return false;
            }

            if (!ResolveDeviceIdentify(assemblyFileInfo.Name)) {
                return false;
            }

            if (!ResolveDeviceConfigDirecoryInfo()) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolve device identify by qualenor dll name.
        /// </summary>
        private Boolean ResolveDeviceIdentify(string dllNameForDeviceIdentify) {
            // Only the file name is matched, not the folder path. If there is no match, the stored
            // type code and revision are left unchanged.
            var regExp = new Regex(Pattern_QualeNorDllName);
            var match = regExp.Match(dllNameForDeviceIdentify);
            if (!match.Success) {
                return false;
            }

            var mnDevId = match.Groups["DevTypeId"];
            if (!mnDevId.Success) {
                return false;
            }
            strDevTypeId = mnDevId.Value;

            var mnRev = match.Groups["DevRev"];
            if (!mnRev.Success) {
                return false;
            }
            strDevRev = mnRev.Value;

            return true;
        }

        /// <summary>
        /// Resolve device config yml directory info.
        /// If [AssemblyPath]\[Revision] is found, set deviceconfig dirctory is there.
        /// Otherwise deviceconfig yml directory is [AssemblyPath].
        /// </summary>
        private Boolean ResolveDeviceConfigDirecoryInfo() {
            // The revision is the two characters after the four-character type code, e.g.
            // "Welbetor.Dtm.QualeNor._1A2B03.dll" gives type "1A2B", revision "03" and subfolder
            // "03".
            var strDeviceConfigDirPath =
                    Path.Combine(assemblyFileInfo.DirectoryName, strDevRev);

            deviceConfigDirInfo = new DirectoryInfo(strDeviceConfigDirPath);
            // If the revision subfolder is missing, the folder holding the assembly is used
            // instead. Because of this fallback, the method always reports success.
            if (!deviceConfigDirInfo.Exists) {
                deviceConfigDirInfo = assemblyFileInfo.Directory;
            }

            return true;
        }



    }
}
