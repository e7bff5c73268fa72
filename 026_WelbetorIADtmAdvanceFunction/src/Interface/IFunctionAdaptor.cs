using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.DataAccess;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Frame;
using Fdt.Frame.Ui;


namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// The IFunctionAdaptor interface is used by the FDT frame application to
	/// get references to communication, datamanagement and status management services
	/// provided by the FDT frame
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Function interfaces allways end with a version number 'Function2'")]	
	public interface IFunctionAdaptor
	{

		/// <summary>
		/// Services the frame supplies to a function; any of them may be unavailable, for example
		/// Communication while offline.
		/// </summary>
		UserInfo UserInfo { get; }
		IDtmRuntimeInformation DtmRuntimeInformation { get; }

        IDtmOnlineState DtmOnlineState { get; }

		/// <summary>
		/// Usable only while online, according to IFunctionDirectCommunication.
		/// </summary>
		IFunctionDirectCommunication Communication { get; }
		
		IDtmLogger DtmLogger { get; }

		IDtmOperationController DtmOperation { get; }

		IFrameUi FrameUi { get; }

		/// <summary>
		/// FunctionTrace interface
		/// </summary>
		ITrace Trace { get; }

		/// <summary>
		/// Batch message access that sits alongside DeviceDataAccess and InstanceDataAccess.
		/// </summary>
		IAdvanceDataAccess AdvanceDataAccess { get; }

		IAuditTrail AuditTrail { get; }

        IDeviceDataAccess DeviceDataAccess { get; }

        IInstanceDataAccess InstanceDataAccess { get; }

		/// <summary>
		/// This call is a replacement for the DeviceAccess.OpenDeviceControl call
		/// </summary>		
		/// <param name="message">The message.</param>
		void SetUiFunctionEvent(DtmEventMessage message);
	}
}
