/*
 * Contract for querying online state and notifying subscribers when it changes.
 */
using System;

namespace Welbetor.IA.AdvFunc.FF.Interfaces
{
	public interface IOnlineStateAdaptor
	{
		bool GetOnlineState();
		void RaiseOnlineStateChanged();

		event Action OnlineStateChanged;
	}
}
