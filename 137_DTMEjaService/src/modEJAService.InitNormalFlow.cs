using System;
using BelneDor;

namespace DTMEjaService
{
	public partial class modEJAService
	{
		/// <summary>
		/// Runs once the service password has been accepted: ties the reader for the transmitter
		/// revision to the host's HART communication, shows the panel and reads the values once.
		/// An initialization string naming Rev3 selects the Rev3 reader (with the recover count);
		/// any other string the EJA reader.
		/// </summary>
		private void InitNormalFlow(bool bAuthenticatedUser)
		{
			if (!bAuthenticatedUser)
				return;

			//For Async Communications
			m_SDKAsyncStatus = new AsyncStatus();
			m_comModule = new EJXHartCmm(m_SDKAsyncStatus);
			m_comModuleSDK = m_comModule;
			m_comModuleSDK.Initialize(m_moduleID, (int)m_lFunctionId, m_bstrInitialization, m_SDKManager);

			if (m_bstrInitialization != null && m_bstrInitialization.IndexOf("Rev3", StringComparison.OrdinalIgnoreCase) >= 0)
				m_deviceReader = new EJARev3Reader();
			else
				m_deviceReader = new EJAReader();

			m_SDKAsyncStatus.asyncResult += new AsyncResultHandler(m_deviceReader.SDKAsyncStatus_asyncResult);
			m_deviceReader.PopulateParamList(m_parList);
			m_deviceReader.Initialize(m_comModuleSDK, m_comModule);
			m_deviceReader.updateStatus += new OnUpdateStatus(StatusUpdateHandler);
			m_deviceReader.actionFinish += new OnActionFinish(ReadFinishHandler);

			ctlEJAService.Initialize(m_parList, this, m_deviceReader);
			// Runs after the panel has laid out its rows, so they are scaled for the current DPI.
			magPosition(ctlEJAService.Controls);
			ctlEJAService.Visible = true;

			m_deviceReader.OnRead_Click();
		}
	}
}
