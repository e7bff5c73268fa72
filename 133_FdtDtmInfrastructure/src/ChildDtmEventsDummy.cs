/*
 * Implements IChildDtmEvents with empty bodies, so every child notification is accepted and has no
 * effect. This covers address, network data, process data, instance data info and values, device
 * data and general changes. It can be passed wherever an IChildDtmEvents is required but no
 * reaction to these events is needed.
 */
using System;
using Fdt.Communication;

namespace Fdt.Dtm.Infrastructure
{
	public class ChildDtmEventsDummy : IChildDtmEvents
	{
		#region IChildDtmEvents implementation

		public void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
		{
			// no implementation needed
		}

		public void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
		{
			// no implementation needed
		}


		public void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
		{
			// no implementation needed
		}


		public void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
		{
			// no implementation needed
		}

		public void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
		{
			// no implementation needed
		}

		public void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
		{
			// no implementation needed
		}

		public void GeneralChildDataChanged(Guid childDtmSystemTag)
		{
			// no implementation needed
		}
		#endregion
	}
}
