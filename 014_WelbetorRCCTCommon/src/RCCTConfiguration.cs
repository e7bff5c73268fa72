using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// configuration for RCCT
    /// </summary>
    public class RCCTConfiguration
    {
        /// <summary>
        /// mRCCTConfig
        /// </summary>
        private static RCCTConfiguration mRCCTConfig;

        /// <summary>
        /// mUIFactoryRevisionConfiguration
        /// </summary>
        private List<RevisionInformation> mUIFactoryRevisionConfiguration;

        /// <summary>
        /// mBLFactoryRevisionConfiguration
        /// </summary>
        private List<RevisionInformation> mBLFactoryRevisionConfiguration;

        /// <summary>
        /// mDeviceRevisionMapping
        /// </summary>
        private List<DeviceRevision> mDeviceRevisionMapping;

        /// <summary>
        /// constructor
        /// </summary>
        private RCCTConfiguration()
        {
        }

        /// <summary>
        /// Load RCCT's configuration
        /// </summary>
        /// <returns>configuration of RCCT</returns>
        public static RCCTConfiguration LoadRCCTConfiguration()
        { 
            // Each call reads the file again and replaces the shared instance that the
            // Get*FactoryDetail methods search.
            mRCCTConfig = ReadRCCTConfiguration();
            return mRCCTConfig;
        }

        /// <summary>
        /// Get detail of BL information
        /// </summary>
        /// <param name="functionName">function name</param>
        /// <param name="revision">revision</param>
        /// <returns>BL information</returns>
        public RevisionInformation GetBLFactoryDetail(string functionName, string revision)
        {
            RevisionInformation revisionInfo = null;

            try
            {
                // This searches the shared loaded instance, not this object, so
                // LoadRCCTConfiguration must have run first or a NullReferenceException results.
                // The first entry matching both FunctionName and Name exactly (case-sensitive)
                // wins, and null comes back when nothing matches.
                revisionInfo = mRCCTConfig.BLFactoryRevisionConfiguration.Find(delegate(RevisionInformation par) { return par.FunctionName == functionName && par.Name == revision; })
                            as RevisionInformation;
            }
            catch (Exception ex)
            {
                // Throwing ex again resets its stack trace to this line.
                throw ex;
            }

            return revisionInfo;
        }

        /// <summary>
        /// Get detail of UI information
        /// </summary>
        /// <param name="functionName">function name</param>
        /// <param name="revision">revision</param>
        /// <returns>UI information</returns>
        public RevisionInformation GetUIFactoryDetail(string functionName, string revision)
        {
            RevisionInformation revisionInfo = null;

            try
            {
                // As with the BL lookup, this reads the shared loaded instance and returns null
                // when no entry matches.
                revisionInfo = mRCCTConfig.UIFactoryRevisionConfiguration.Find(delegate(RevisionInformation par) { return par.FunctionName == functionName && par.Name == revision; })
                            as RevisionInformation;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return revisionInfo;
        }

        /// <summary>
        /// Read configuration of RCCT
        /// </summary>
        /// <returns>configuration of RCCT</returns>
        private static RCCTConfiguration ReadRCCTConfiguration()
        {
            RCCTConfiguration rcctConfiguration = new RCCTConfiguration();
            
            // RCCT.xml has to sit next to this assembly's file. If it is missing, the StreamReader
            // throws before the try block is reached.
            string filename = Path.GetDirectoryName(Assembly.GetAssembly(typeof(RCCTConfiguration)).Location) + "\\RCCT.xml";
            using (StreamReader logReader = new StreamReader(filename, System.Text.Encoding.UTF8))
            {
                try
                {
                    // XmlSerializer uses the public parameterless constructor, but this class only
                    // has a private one.
                    XmlSerializer deserializer = new XmlSerializer(typeof(RCCTConfiguration));
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // With DTDs prohibited and no resolver, a document that declares a DTD is
                    // rejected and no external resource is fetched during parsing.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    object readObject;
                    using (XmlReader xmlReader = XmlReader.Create(logReader, readerSettings))
                    {
                        readObject = deserializer.Deserialize(xmlReader);
                    }

                    // A result of another type leaves the empty configuration made above in place.
                    if (readObject is RCCTConfiguration)
                    {
                        rcctConfiguration = readObject as RCCTConfiguration;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            return rcctConfiguration;
        }

        /// <summary>
        /// GeneralConfiguration
        /// </summary>
        public GeneralConfiguration GeneralConfiguration
        {
            get
            {
                // Lets callers read GeneralConfiguration.ExportReadableKey when the file has no
                // general section, and get null rather than an exception.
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
        private GeneralConfiguration mGeneralConfiguration;

        /// <summary>
        /// UIFactoryRevisionConfiguration
        /// </summary>
        public List<RevisionInformation> UIFactoryRevisionConfiguration
        {
            get
            {
                // Section lists are created lazily, so a missing section reads as an empty list
                // and every lookup returns null.
                if (mUIFactoryRevisionConfiguration == null)
                    mUIFactoryRevisionConfiguration = new List<RevisionInformation>();

                return mUIFactoryRevisionConfiguration;
            }
            set
            {
                mUIFactoryRevisionConfiguration = value;
            }
        }

        /// <summary>
        /// BLFactoryRevisionConfiguration
        /// </summary>
        public List<RevisionInformation> BLFactoryRevisionConfiguration
        {
            get
            {
                if (mBLFactoryRevisionConfiguration == null)
                    mBLFactoryRevisionConfiguration = new List<RevisionInformation>();

                return mBLFactoryRevisionConfiguration;
            }
            set
            {
                mBLFactoryRevisionConfiguration = value;
            }
        }

        /// <summary>
        /// DeviceRevisionMapping
        /// </summary>
        public List<DeviceRevision> DeviceRevisionMapping
        {
            get
            {
                if (mDeviceRevisionMapping == null)
                    mDeviceRevisionMapping = new List<DeviceRevision>();

                return mDeviceRevisionMapping;
            }
            set
            {
                mDeviceRevisionMapping = value;
            }
        }
    }

    /// <summary>
    /// General configuration
    /// </summary>
    public class GeneralConfiguration
    {
        /// <summary>
        /// Export key
        /// </summary>
        private string mExportReadableKey;

        /// <summary>
        /// Export key
        /// </summary>
        public string ExportReadableKey
        {
            get
            {
                return mExportReadableKey;
            }
            set
            {
                mExportReadableKey = value;
            }
        }
    }
    
    /// <summary>
    /// Device revision information
    /// </summary>
    public class DeviceRevision
    {
        /// <summary>
        /// device type id
        /// </summary>
        private string mDeviceTypeID;

        /// <summary>
        /// device revision
        /// </summary>
        private string mName;

        /// <summary>
        /// device type id
        /// </summary>
        [XmlAttribute]
        public string DeviceTypeID
        {
            get
            {
                return mDeviceTypeID;
            }
            set
            {
                mDeviceTypeID = value;
            }
        }

        /// <summary>
        /// device revision
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            // Revision name of the device, held as text; matching against it is exact.
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }
    }

    /// <summary>
    /// Revision dependent configuration information
    /// </summary>
    public class RevisionInformation
    {
        /// <summary>
        /// name of function
        /// </summary>
        private string mFunctionName;

        /// <summary>
        /// name of revision
        /// </summary>
        private string mName;

        /// <summary>
        /// Save default value
        /// </summary>
        private bool mIsDefault;

        /// <summary>
        /// folder name
        /// </summary>
        private string mFolderName;

        /// <summary>
        /// assembly name
        /// </summary>
        private string mAssemblyName;
        
        /// <summary>
        /// Access class name for the revision.
        /// <para>BLFactoryRevisionConfiguration : case(mFunctionName) name of the logic class.</para>
        /// <para>UIFactoryRevisionConfiguration : name of the view class.</para>
        /// </summary>
        private string mClassName;
        
        /// <summary>
        /// number of data for DevelopCurveExe.
        /// <para>UIFactoryRevisionConfiguration : not using.</para>
        /// </summary>
        private int mMinData;

        /// <summary>
        /// name of function
        /// </summary>
        [XmlAttribute]
        public string FunctionName
        {
            // Lookups match on this and Name together, so the same FunctionName may appear once
            // for each revision.
            get
            {
                return mFunctionName;
            }
            set
            {
                mFunctionName = value;
            }
        }
        /// <summary>
        /// name of revision
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }
        /// <summary>
        /// Save default value
        /// </summary>
        [XmlAttribute]
        public bool isDefault
        {
            // Lowercase property name; without an XmlAttribute name given, the attribute in the
            // file must be spelled isDefault too. If it is absent the value is false.
            get
            {
                return mIsDefault;
            }
            set
            {
                mIsDefault = value;
            }
        }
        /// <summary>
        /// folder name
        /// </summary>
        [XmlAttribute]
        public string FolderName
        {
            get
            {
                return mFolderName;
            }
            set
            {
                mFolderName = value;
            }
        }
        /// <summary>
        /// assembly name
        /// </summary>
        [XmlAttribute]
        public string AssemblyName
        {
            get
            {
                return mAssemblyName;
            }
            set
            {
                mAssemblyName = value;
            }
        }

        /// <summary>
        /// Access class name for the revision.
        /// <para>BLFactoryRevisionConfiguration : case(mFunctionName) name of the logic class.</para>
        /// <para>UIFactoryRevisionConfiguration : name of the view class.</para>
        /// </summary>
        [XmlAttribute]
        public string ClassName
        {
            get
            {
                return mClassName;
            }
            set
            {
                mClassName = value;
            }
        }

        /// <summary>
        /// number of data for DevelopCurveExe.
        /// <para>UIFactoryRevisionConfiguration : not using.</para>
        /// </summary>
        [XmlAttribute]
        public int MinData
        {
            // The XML attribute must parse as an integer, or deserialization fails; when absent
            // the value is zero.
            get
            {
                return mMinData;
            }
            set
            {
                mMinData = value;
            }
        }
    }
}
