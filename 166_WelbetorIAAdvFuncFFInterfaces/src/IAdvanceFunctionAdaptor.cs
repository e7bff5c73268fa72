/*
 * Contract a host implements for an advanced function: user and device identity, online state,
 * data-set persistence, raw device reads and writes, and closing.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace Welbetor.IA.AdvFunc.FF.Interfaces
{
	public interface IAdvanceFunctionAdaptor
	{
		UserInfo UserInfo { get; }

		string DeviceTag { get; }

		IOnlineStateAdaptor OnlinState { get; }

		IEnumerable<ParameterInfo> RestorDataSet();

		bool StoreDataSet(IEnumerable<ParameterInfo> dataSet);

		ReadResponse ReadDeviceData(ParameterInfo parameter);

		WriteResponse WriteDeviceData(ParameterInfo parameter, byte[] data, short dataLength);

		void Close();

		/// <summary>
		/// Handlers receive CancelEventArgs, whose Cancel flag they can set.
		/// </summary>
		event CancelEventHandler Closing;
	}
}
