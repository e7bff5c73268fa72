using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Route Check configuration object.
    /// </summary>
    public class RCCTConfiguration
    {

        #region Class Variables

        /// <summary>
        ///  The instance of Route check configuration object.
        /// </summary>
        private static RCCTConfiguration mRCCTConfig;

        /// <summary>
        /// The List of UI Factory details.
        /// </summary>
        private List<RevisionInformation> mUIFactoryRevisionConfiguration;

        /// <summary>
        /// The List of BL Factory details.
        /// </summary>
        private List<RevisionInformation> mBLFactoryRevisionConfiguration;

        /// <summary>
        /// The list of Device Revison mapping details.
        /// </summary>
        private List<DeviceRevision> mDeviceRevisionMapping;

        /// <summary>
        /// The general configuration.
        /// </summary>
        private GeneralConfiguration mGeneralConfiguration;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RCCTConfiguration" /> class.
        /// </summary>
        private RCCTConfiguration() { }

        #endregion

        #region Public static method

        /// <summary>
        /// Loads the RCCT configuration.
        /// </summary>
        public static RCCTConfiguration LoadRCCTConfiguration()
        {
            // The configuration is read at most once per run unless the read returns null; a null
            // result is cached as null, so each later call retries the read. There is no locking,
            // so two threads calling this at once can both read the resource.
            if (mRCCTConfig == null)
            {
                mRCCTConfig = ReadRCCTConfiguration();
            }
            return mRCCTConfig;
        }

        /// <summary>
        /// Gets the version of assemblies.
        /// </summary>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="revision">The revision.</param> 
        /// <returns>The calculation version of assembly configured in RCCT configuration file.</returns>
        public Version GetBLCalcVersion(string functionName, string revision)
        {
            Version version = null;

            // Reads the static instance, so LoadRCCTConfiguration must have run first. Find
            // returns null when no entry matches both the function name and the revision, and the
            // method then returns null.
            RevisionInformation revisionInfo = mRCCTConfig.BLFactoryRevisionConfiguration.Find(p => p.FunctionName == functionName && p.Name == revision);
            if (revisionInfo == null)
            {
                return version;
            }

            // The base folder is the one holding the assembly that defines
            // ConcentrationCalculationFactory, not the current working directory.
            string root = Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location);
            
            // An empty FolderName means the module file sits directly beside that assembly;
            // otherwise it is looked up in that subfolder.
            if (!string.IsNullOrEmpty(revisionInfo.FolderName))
            {
                root = Path.Combine(root, revisionInfo.FolderName);
            }

            if (!string.IsNullOrEmpty(root))
            {
                string assemblyPath = Path.Combine(root, revisionInfo.AssemblyName); 

                // A missing file gives a null result rather than an exception; callers must handle
                // null.
                if (File.Exists(assemblyPath))
                {
                    // Reads only the assembly manifest, so the file is not loaded into the current
                    // application domain.
                    version = AssemblyName.GetAssemblyName(assemblyPath).Version;
                }
            }
            return version;
        }

        /// <summary>
        /// Gets the revision information for BL assembly.
        /// </summary>
        /// <param name="functionName">Function name</param>
        /// <param name="revision">Revision</param>
        /// <returns>The Revision Information</returns>
        public RevisionInformation GetBLFactoryDetail(String functionName, String revision)
        {
            RevisionInformation revInfo = null;
            // Unlike GetBLCalcVersion, this loads the configuration on demand and returns null
            // when no entry matches.
            revInfo = LoadRCCTConfiguration().BLFactoryRevisionConfiguration.Find(p => p.FunctionName == functionName && p.Name == revision);
            return revInfo;
        }

        /// <summary>
        /// Gets the revision information for UI assembly.
        /// </summary>
        /// <param name="functionName">Function name</param>
        /// <param name="revision">Revision</param>
        /// <returns>The Revision Information</returns>
        public RevisionInformation GetUIFactoryDetail(String functionName, String revision)
        {
            RevisionInformation revInfo = null;
            revInfo = LoadRCCTConfiguration().UIFactoryRevisionConfiguration.Find(p => p.FunctionName == functionName && p.Name == revision);
            return revInfo;
        }
        #endregion Public static method

        #region Private static method

        /// <summary>
        /// Reads the RCCT configuration xml file.
        /// </summary>
        /// <returns>The Deserialized object</returns>
        private static RCCTConfiguration ReadRCCTConfiguration()
        {
            RCCTConfiguration rcctConfigObject = null;

            // An empty or whitespace resource skips deserialization and yields null.
            if (!string.IsNullOrWhiteSpace(Properties.Resource.RCCT))
            {
                // The resource text is re-encoded as UTF-8 bytes so XmlSerializer can read it from
                // a stream.
                using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Properties.Resource.RCCT)))
                {
                    try
                    {
                        XmlSerializer xmlObj = new XmlSerializer(typeof(RCCTConfiguration));
                        // A parse failure is logged and swallowed, so the caller receives null
                        // instead of an exception.
                        rcctConfigObject = xmlObj.Deserialize(stream) as RCCTConfiguration;
                    }
                    catch (Exception ex)
                    {
                        LoggerUtility.Log(ex.Message, ex.StackTrace);
                    }
                }
            }
            return rcctConfigObject;
        }

        #endregion Private static method

        #region Properties

        /// <summary>
        /// Gets or sets the general configuration.
        /// </summary>
        /// <value>
        /// The general configuration.
        /// </value>
        public GeneralConfiguration GeneralConfiguration
        {
            get
            {
                // Never returns null; an absent element yields an empty settings object.
                if (mGeneralConfiguration == null)
                {
                    mGeneralConfiguration = new GeneralConfiguration();
                }

                return mGeneralConfiguration;
            }
            set
            {
                mGeneralConfiguration = value;
            }
        }

        /// <summary>
        /// Gets the UI Factory revision configuration.
        /// </summary>
        /// <value>
        /// The UI Factory revision configuration.
        /// </value>
        public List<RevisionInformation> UIFactoryRevisionConfiguration
        {
            get
            {
                // The lists have no setter, so XmlSerializer fills the instance returned here; the
                // lazy creation also keeps lookups from hitting a null list when the XML omits the
                // element.
                if (mUIFactoryRevisionConfiguration == null)
                {
                    mUIFactoryRevisionConfiguration = new List<RevisionInformation>();
                }

                return mUIFactoryRevisionConfiguration;
            }
        }

        /// <summary>
        /// Gets the Revision Configuration.
        /// </summary>
        /// <value>
        /// The Revision Configuration.
        /// </value>
        public List<RevisionInformation> BLFactoryRevisionConfiguration
        {
            get
            {
                if (mBLFactoryRevisionConfiguration == null)
                {
                    mBLFactoryRevisionConfiguration = new List<RevisionInformation>();
                }

                return mBLFactoryRevisionConfiguration;
            }
        }

        /// <summary>
        /// Gets the Device Revision mapping list.
        /// </summary>
        /// <value>
        /// The Device Revision Mapping List.
        /// </value>
        public List<DeviceRevision> DeviceRevisionMapping
        {
            get
            {
                if (mDeviceRevisionMapping == null)
                {
                    mDeviceRevisionMapping = new List<DeviceRevision>();
                }

                return mDeviceRevisionMapping;
            }
        }

        #endregion Properties
    }
}
