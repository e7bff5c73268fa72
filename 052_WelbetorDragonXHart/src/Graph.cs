/*
 * Presents an XmlGraph as an IGraph item: the identity, size, timing, axis and member properties
 * read straight from the wrapped record. When their element carries a condition, label, help and
 * validity are resolved through a ConditionalResolver bound to the owner from SetOwner. Setters
 * are empty, so values can only change through the wrapped XmlGraph.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
	[DataContract]
	public class Graph : IGraph
	{
		/// <summary>
		/// This field is not serialized, so conditional reads after deserialization pass a null
		/// owner until SetOwner runs.
		/// </summary>
		private HartDragonXManager hdxManager;
		[DataMember]
		private XmlGraph xmlGraph;

		public Graph(XmlGraph xmlGraph)
		{
			this.xmlGraph = xmlGraph;
		}

		public void SetOwner(HartDragonXManager hdxManager)
		{
			this.hdxManager = hdxManager;
		}

		public HartDragonXManager GetOwner()
		{
			return hdxManager;
		}

		#region IItemBaseInformation
		[DataMember]
		public UInt32 id
		{
			get { return xmlGraph.id; }
			set { }
		}
		[DataMember]
		public String sym_name
		{
			get { return xmlGraph.sym_name; }
			set { }
		}
		[DataMember]
		public String label
		{
			get
			{
				if (xmlGraph.label.condition == null)
				{
					return xmlGraph.label.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlGraph.label.condition, false);
					return resolver.GetString("");
				}
			}
			set { }
		}
		[DataMember]
		public String help
		{
			get
			{
				// A graph without a help element reads as an empty string.
				if (xmlGraph.help == null)
				{
					return "";
				}
				if (xmlGraph.help.condition == null)
				{
					return xmlGraph.help.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlGraph.help.condition, false);
					return resolver.GetString("");
				}
			}
			set { }
		}
		[DataMember]
		public UInt32 validity
		{
			get
			{
				if (xmlGraph.validity.condition == null)
				{
					return xmlGraph.validity.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlGraph.validity.condition, false);
					// In the default unchecked cast a negative resolver result wraps around, for
					// example -2 becomes 4294967294.
					return (UInt32)resolver.GetInt(0);
				}
			}
			set { }
		}
		[DataMember]
		public ItemType type
		{
			// This is a fixed value, and the wrapped record is not consulted.
			get { return ItemType.GRAPH; }
			set { }
		}
		#endregion
		#region IGraph
		[DataMember]
		public UInt32 cycle_time
		{
			get { return xmlGraph.cycle_time; }
			set { }
		}
		[DataMember]
		public UInt32 height
		{
			get { return xmlGraph.height; }
			set { }
		}
		[DataMember]
		public MASKS masks
		{
			get { return xmlGraph.masks; }
			set { }
		}
		[DataMember]
		public MEMBER[] members
		{
			get { return xmlGraph.members; }
			set { }
		}
		[DataMember]
		public UInt32 width
		{
			get { return xmlGraph.width; }
			set { }
		}
		[DataMember]
		public UInt32 x_axis
		{
			get { return xmlGraph.x_axis; }
			set { }
		}
		#endregion
	}
}
