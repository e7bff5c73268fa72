/*
 * A serializable waveform record that can be refilled from any item. Set copies the shared base
 * fields, then, when the item is an IWaveform, every waveform field, from plotting style and
 * action lists to the sampled and key point arrays. SetConditional adds nothing beyond the base
 * class.
 */
using System;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
	public class XmlWaveform : XmlItemBaseInformation
	{
		[System.Xml.Serialization.XmlElement]
		public MASKS masks { get; set; }
		[System.Xml.Serialization.XmlElement]
		public MEMBER[] members { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 emphasis { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 line_type { get; set; }
		[System.Xml.Serialization.XmlElement]
		public Handling handling { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32[] init_actions { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32[] refresh_actions { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32[] exit_actions { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 waveform_type { get; set; }
		[System.Xml.Serialization.XmlElement]
		public Double x_initial { get; set; }
		[System.Xml.Serialization.XmlElement]
		public Double x_increment { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 number_of_points { get; set; }
		[System.Xml.Serialization.XmlElement]
		public DATA_ITEM[] x_values { get; set; }
		[System.Xml.Serialization.XmlElement]
		public DATA_ITEM[] y_values { get; set; }
		[System.Xml.Serialization.XmlElement]
		public DATA_ITEM[] key_x_values { get; set; }
		[System.Xml.Serialization.XmlElement]
		public DATA_ITEM[] key_y_values { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 line_color { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 y_axis { get; set; }

		public override void Set(IItemBaseInformation ibi)
		{
			base.Set(ibi);
			// A non-waveform source updates only the base fields and leaves the waveform fields as
			// they were.
			IWaveform waveform = ibi as IWaveform;
			if (waveform == null)
			{
				return;
			}
			masks = waveform.masks;
			members = waveform.members;
			emphasis = waveform.emphasis;
			line_type = waveform.line_type;
			handling = waveform.handling;
			// Action lists and DATA_ITEM arrays are assigned by reference, so this record shares
			// the arrays the source's getters return rather than holding copies.
			init_actions = waveform.init_actions;
			refresh_actions = waveform.refresh_actions;
			exit_actions = waveform.exit_actions;
			waveform_type = waveform.waveform_type;
			// Values are copied as stored and none is derived from another, so, for example,
			// number_of_points is not recomputed from the length of y_values.
			x_initial = waveform.x_initial;
			x_increment = waveform.x_increment;
			number_of_points = waveform.number_of_points;
			x_values = waveform.x_values;
			y_values = waveform.y_values;
			key_x_values = waveform.key_x_values;
			key_y_values = waveform.key_y_values;
			line_color = waveform.line_color;
			y_axis = waveform.y_axis;
		}

		public override void SetConditional(HartManagedManager hmManager)
		{
			base.SetConditional(hmManager);
		}
	}
}
