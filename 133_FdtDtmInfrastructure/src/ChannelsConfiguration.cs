/*
 * Data-contract record of a channel count and a map from string keys to sets of GUIDs, stored
 * under a fixed persistency key and stamped with a version. IExtensibleDataObject keeps unknown
 * members across round trips.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure
{
	[DataContract]
	internal class ChannelsConfiguration : IExtensibleDataObject
	{
		private const int CurrentVersion = 1;

		public const string PersistencyKey = "ChannelsConfiguration";

		public ChannelsConfiguration()
		{
			// New instances get CurrentVersion; a deserialized instance takes Version from the
			// stored data instead.
			this.Version = CurrentVersion;
		}

		[DataMember]
		public int Version { get; private set; }

		[DataMember]
		public int NumberOfChannels { get; set; }
		
		[DataMember]
		public Dictionary<string, HashSet<Guid>> ChannelTopology { get; set; }

		#region IExtensibleDataObject Members

		public ExtensionDataObject ExtensionData { get; set; }

		#endregion

	}
}
