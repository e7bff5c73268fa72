/*
 * Holds a chart item in two forms: Chart presents an XmlChart through IChart, and XmlChart is the
 * XML-serializable record that can be refilled from any IItemBaseInformation. Most reads on Chart
 * go straight to the wrapped XmlChart; label, help and validity go through a ConditionalResolver
 * when a condition is present, and all setters discard their values. XmlChart.Set copies the base
 * fields first, and copies the chart-specific fields only when the source is also an IChart.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
	[DataContract]
	public class Chart : IChart
	{
		private HartDragonXManager hdxManager;
		/// <summary>
		/// The serialized state lives here, because the public DataMember properties have empty
		/// setters and so carry nothing back in on deserialization.
		/// </summary>
		[DataMember]
		private XmlChart xmlChart;

		public Chart(XmlChart xmlChart)
		{
			this.xmlChart = xmlChart;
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
			get { return xmlChart.id; }
			set { }
		}
		[DataMember]
		public String sym_name
		{
			get { return xmlChart.sym_name; }
			set { }
		}
		[DataMember]
		public String label
		{
			get
			{
				if (xmlChart.label.condition == null)
				{
					return xmlChart.label.value;
				}
				else
				{
					// A new resolver is built on each read with the owner stored by SetOwner, so
					// nothing resolved is cached between reads.
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlChart.label.condition, false);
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
				if (xmlChart.help == null)
				{
					return "";
				}
				if (xmlChart.help.condition == null)
				{
					return xmlChart.help.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlChart.help.condition, false);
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
				if (xmlChart.validity.condition == null)
				{
					return xmlChart.validity.value;
				}
				else
				{
					ConditionalResolver resolver = new ConditionalResolver(hdxManager, xmlChart.validity.condition, false);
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
		#region IChart
		/// <summary>
		/// Like the other members this is read from xmlChart.chart_type.
		/// </summary>
		[DataMember]
		public ChartType chart_type
		{
			get { return xmlChart.chart_type; }
			set { }
		}
		[DataMember]
		public MASKS masks
		{
			get { return xmlChart.masks; }
			set { }
		}
		[DataMember]
		public UInt32 height
		{
			get { return xmlChart.height; }
			set { }
		}
		[DataMember]
		public UInt32 width
		{
			get { return xmlChart.width; }
			set { }
		}
		[DataMember]
		public UInt32 cycle_time
		{
			get { return xmlChart.cycle_time; }
			set { }
		}
		[DataMember]
		public UInt32 length
		{
			get { return xmlChart.length; }
			set { }
		}
		[DataMember]
		public MEMBER[] members
		{
			// This returns the XmlChart member array itself rather than a copy, so changes to its
			// elements show through both objects.
			get { return xmlChart.member; }
			set { }
		}
		#endregion
	}

	public class XmlChart : XmlItemBaseInformation
	{
		[System.Xml.Serialization.XmlElement]
		public UInt32 height { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 width { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 cycle_time { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 length { get; set; }
		[System.Xml.Serialization.XmlElement]
		public MASKS masks { get; set; }
		[System.Xml.Serialization.XmlElement]
		public MEMBER[] member { get; set; }
		[System.Xml.Serialization.XmlElement]
		public ChartType chart_type { get; set; }

		public override void Set(IItemBaseInformation ibi)
		{
			base.Set(ibi);
			// A source that is not an IChart keeps only what base.Set copied, and the chart fields
			// keep their previous values.
			IChart chart = ibi as IChart;
			if (chart == null)
			{
				return;
			}
			masks = chart.masks;
			height = chart.height;
			width = chart.width;
			cycle_time = chart.cycle_time;
			length = chart.length;
			// The array reference is assigned, so this record shares whatever array the source's
			// members getter returns.
			member = chart.members;
			chart_type = chart.chart_type;
		}

		public override void SetConditional(HartManagedManager hmManager)
		{
			base.SetConditional(hmManager);
		}
	}

}
