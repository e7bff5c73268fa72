using System.Diagnostics.CodeAnalysis;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    /// <summary>
    /// Common Runtime information used for DTM
    /// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Function interfaces allways end with a version number 'Function2'")]	
	public interface IDtmRuntimeInformation
	{
        /// <summary>
        /// DTM root path
        /// </summary>
		string DtmRootPath { get; }

        /// <summary>
        /// HardwareRevision
        /// </summary>
		string HardwareRevision { get; }

        /// <summary>
        /// SoftwareRevision
        /// </summary>
		string SoftwareRevision { get; }

        /// <summary>
        /// ManufacturerID
        /// </summary>
		string ManufacturerID { get; }

        /// <summary>
        /// DeviceTypeID
        /// </summary>
		string DeviceTypeID { get; }

        /// <summary>
        /// DeviceTypeName
        /// </summary>
		string DeviceTypeName { get; }

        /// <summary>
        /// ProtocolID
        /// </summary>
		string ProtocolID { get; }

        /// <summary>
        /// SupportLevel
        /// </summary>
		string SupportLevel { get; }
	}
}
