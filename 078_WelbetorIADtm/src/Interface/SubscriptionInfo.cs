namespace Welbetor.IA.Dtm.Interface {
	using Fdi.DeviceAccess;
	using System;

	/// <summary>
	/// Contains information about a connection subscription request
	/// </summary>
	public class SubscriptionInfo {
		/// <summary>
		/// Gets the Subscription Id which references a specific subscription
		/// </summary>
		public SubscriptionId SubscriptionId { get; private set; }

		/// <summary>
		/// Gets the connection subscription update rate
		/// </summary>
		public UInt32 UpdateRate { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SubscriptionInfo"/> class.
		/// </summary>
		/// <param name="subscriptionId">The subscription id.</param>
		/// <param name="updateRate">The update rate.</param>
		public SubscriptionInfo(SubscriptionId subscriptionId, UInt32 updateRate) {
			// Both values are stored as given with no validation; the setters are private, so they
			// stay fixed for the life of the instance.
			SubscriptionId = subscriptionId;
			UpdateRate = updateRate;
		}
	}
}
