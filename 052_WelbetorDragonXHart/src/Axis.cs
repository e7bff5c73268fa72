/*
 * Wraps a deserialized XmlAxis as an IAxis item: apart from the fixed type, the properties read
 * from the wrapped xmlAxis, and the setters are empty, so nothing written through the interface is
 * kept. When label, help or validity carry a condition, they are evaluated on every read through a
 * new ConditionalResolver, which is given the owner stored by SetOwner.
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
	public class Axis : IAxis
	{
		/// <summary>
		/// This field is not a DataMember, so after data-contract deserialization it is null until
		/// SetOwner is called again, and conditional reads hand that null to the resolver.
		/// </summary>
		private HartDragonXManager hdxManager;
		[DataMember]
		private XmlAxis xmlAxis;

		public Axis(XmlAxis xmlAxis)
		{
			this.xmlAxis = xmlAxis;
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
			get { return xmlAxis.id; }
			set { }
		}
		[DataMember]
		public String sym_name
		{
			get { return xmlAxis.sym_name; }
			set { }
		}
		[DataMember]
		public String label
		{
			get
			{
				if (xmlAxis.label.condition == null)
				{
					return xmlAxis.label.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlAxis.label.condition, false);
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
				// A missing help element reads as an empty string, whereas label and validity
				// expect their element to exist.
				if (xmlAxis.help == null)
				{
					return "";
				}
				if (xmlAxis.help.condition == null)
				{
					return xmlAxis.help.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlAxis.help.condition, false);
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
				if (xmlAxis.validity.condition == null)
				{
					return xmlAxis.validity.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlAxis.validity.condition, false);
					// In the default unchecked context a negative resolver result wraps around,
					// for example -1 becomes 4294967295.
					return (UInt32)resolver.GetInt(0);
				}
			}
			set { }
		}
		[DataMember]
		public ItemType type
		{
			get { return ItemType.CHART; }
			set { }
		}
		#endregion
		#region IAxis
		[DataMember]
		public String constant_unit
		{
			get { return xmlAxis.constant_unit; }
			set { }
		}
		[DataMember]
		public MASKS masks
		{
			get { return xmlAxis.masks; }
			set { }
		}
		[DataMember]
		public Double max_value
		{
			get { return xmlAxis.max_value; }
			set { }
		}
		[DataMember]
		public Double min_value
		{
			get { return xmlAxis.min_value; }
			set { }
		}
		[DataMember]
		public Int32 scaling
		{
			get { return xmlAxis.scaling; }
			set { }
		}
		#endregion
	}

}
