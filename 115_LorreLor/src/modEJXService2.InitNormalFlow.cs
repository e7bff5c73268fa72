using System;
using BelneDor;

namespace LorreLor
{
	public partial class modEJXService2
	{
		/// <summary>
		/// Runs once the service password has been accepted: ties the reader for the transmitter
		/// model to the host's HART communication, shows the panel and uploads all parameters.
		/// An initialization string naming EJX910 selects the EJX910 reader (with the flow data);
		/// any other string the EJX reader.
		/// </summary>
		private void InitNormalFlow(bool bAuthenticatedUser)
		{
			if (!bAuthenticatedUser)
				return;

			//For Async Communications
			m_SDKAsyncStatus = new BelneDor.AsyncStatus();
			m_comModule = new EJXHartCmm(m_SDKAsyncStatus);
			m_comModuleSDK = m_comModule;
			m_comModuleSDK.Initialize(m_moduleID, (int)m_lFunctionId, m_bstrInitialization, m_SDKManager);

			if (m_bstrInitialization != null && m_bstrInitialization.IndexOf("EJX910", StringComparison.OrdinalIgnoreCase) >= 0)
				m_deviceReader = new EJX910Reader();
			else
				m_deviceReader = new EJXReader();

			m_SDKAsyncStatus.asyncResult += new AsyncResultHandler(m_deviceReader.SDKAsyncStatus_asyncResult);
			m_deviceReader.PopulateParamList(m_parList);
			m_deviceReader.Initialize(m_comModuleSDK, m_comModule);
			m_deviceReader.updateStatus += new OnUpdateStatus(StatusUpdateHandler);
			m_deviceReader.actionFinish += new OnActionFinish(ReadFinishHandler);

			ctlService2Panel1.Initialize(m_parList, m_deviceReader);
			ctlService2Panel1.Visible = true;

			m_deviceReader.UploadAllParameters();
		}
	}
}
