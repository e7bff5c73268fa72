namespace Welbetor.IA.Dtm.Communication {
	using System;

	/// <summary>
	/// Subscribes and udpates for status changes related to the device mapped in the opened connection
	/// </summary>
	public interface IConnectionSubscription {
		/// <summary>
		/// Returns a subscribed Id representing a process variable update subscription.
		/// Method Subscriber must poll on its GetConnectionStatus method to retrieve
		/// the current state of the device represented by the communication port instance.
		/// </summary>
		/// <returns>A subscription id</returns>
		Guid Subscribe();

		/// <summary>
		/// Unsubscribe for connection updates identified by the subscription id
		/// </summary>
		/// <param name="subscriptionId">A variable assigned during a subscription call</param>
		void Unsubscribe(Guid subscriptionId);
	}
}
