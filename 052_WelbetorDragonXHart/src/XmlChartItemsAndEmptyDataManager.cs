/*
 * Defines the XML-serializable records for sources, axes and graphs, plus an in-memory data
 * manager. Each record's Set copies the shared base fields and then, only if the given item
 * implements the matching interface, its own fields; SetConditional simply defers to the base
 * class. EmptyDataManager keeps one byte buffer per symbol name. SetData stores copies of the
 * bytes, SetLink hands a stored DataSource to a value-accessible item, and SetAllData pushes
 * buffers reported as changed into the HartManagedManager cache and marks them configured.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
	public class XmlSource : XmlItemBaseInformation
	{
		[System.Xml.Serialization.XmlElement]
		public MASKS masks { get; set; }
		[System.Xml.Serialization.XmlElement]
		public OP_MEMBER[] members { get; set; }
		[System.Xml.Serialization.XmlElement]
		public uint emphasis { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 y_axis { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 line_type { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32 line_color { get; set; }
		/// <summary>
		/// Unlike the other source fields, valid is not filled by Set.
		/// </summary>
		[System.Xml.Serialization.XmlElement]
		public UInt32 valid { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32[] init_actions { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32[] refresh_actions { get; set; }
		[System.Xml.Serialization.XmlElement]
		public UInt32[] exit_actions { get; set; }
		public override void Set(IItemBaseInformation ibi)
		{
			base.Set(ibi);

			ISource source = ibi as ISource;
			if (source == null)
			{
				return;
			}

			masks = source.masks;
			members = source.members;
			emphasis = source.emphasis;
			y_axis = source.y_axis;
			line_type = source.line_type;
			line_color = source.line_color;
			init_actions = source.init_actions;
			refresh_actions = source.refresh_actions;
			exit_actions = source.exit_actions;
		}
		public override void SetConditional(HartManagedManager hmManager)
		{
			base.SetConditional(hmManager);
		}
	}

	public class XmlAxis : XmlItemBaseInformation
	{
		[System.Xml.Serialization.XmlElement]
		public MASKS masks { get; set; }
		[System.Xml.Serialization.XmlElement]
		public Double min_value { get; set; }
		[System.Xml.Serialization.XmlElement]
		public Double max_value { get; set; }
		[System.Xml.Serialization.XmlElement]
		public Int32 scaling { get; set; }
		[System.Xml.Serialization.XmlElement]
		public String constant_unit { get; set; }

		public override void Set(IItemBaseInformation ibi)
		{
			base.Set(ibi);
			IAxis axis = ibi as IAxis;
			if (axis == null)
			{
				return;
			}
			masks = axis.masks;
			min_value = axis.min_value;
			max_value = axis.max_value;
			scaling = axis.scaling;
			constant_unit = axis.constant_unit;
		}

		public override void SetConditional(HartManagedManager hmManager)
		{
			base.SetConditional(hmManager);
		}
	}

	public class XmlGraph : XmlItemBaseInformation
	{
		[System.Xml.Serialization.XmlElement]
		public MASKS masks { get; set; }
		[System.Xml.Serialization.XmlElement]
		public MEMBER[] members { get; set; }
		[System.Xml.Serialization.XmlElement]
		public uint height { get; set; }
		[System.Xml.Serialization.XmlElement]
		public uint width { get; set; }
		[System.Xml.Serialization.XmlElement]
		public uint x_axis { get; set; }
		[System.Xml.Serialization.XmlElement]
		public uint cycle_time { get; set; }

		public override void Set(IItemBaseInformation ibi)
		{
			base.Set(ibi);

			IGraph graph = ibi as IGraph;
			if (graph == null)
			{
				return;
			}

			masks = graph.masks;
			members = graph.members;
			height = graph.height;
			width = graph.width;
			x_axis = graph.x_axis;
			cycle_time = graph.cycle_time;
		}

		public override void SetConditional(HartManagedManager hmManager)
		{
			base.SetConditional(hmManager);
		}
	}

	public class EmptyDataManager : IDataManager
	{
		private HartManagedManager hmManager;
		/// <summary>
		/// Keyed by sym_name, each value holds its own copy of the bytes last passed to SetData.
		/// </summary>
		private Dictionary<String, DataSource> DataSet;

		public EmptyDataManager(HartManagedManager hmManager)
		{
			this.hmManager = hmManager;
			DataSet = new Dictionary<string, DataSource>();
		}

		public byte[] this[String sym_name]
		{
			set { SetData(sym_name, value); }
		}

		public bool GetData(string sym_name, out DataSource dataSource)
		{
			if (!DataSet.ContainsKey(sym_name))
			{
				// On a miss the method still hands back a new DataSource, so callers of GetData
				// never receive null.
				dataSource = new DataSource();
				return false;
			}
			dataSource = DataSet[sym_name];
			return true;
		}

		public bool ContainsKey(string sym_name)
		{
			return DataSet.ContainsKey(sym_name);
		}

		public bool SetData(string sym_name, byte[] Data)
		{
			// The returned flag is true when sym_name was new and false when an existing entry was
			// replaced; for example, a second SetData("T", ...) returns false.
			bool overWritten = true;

			if (DataSet.ContainsKey(sym_name))
			{
				overWritten = false;
			}
			// A new DataSource replaces any previous one, so an item linked earlier through
			// SetLink was given the old object, not this one.
			DataSet[sym_name] = new DataSource();

			// The bytes are copied, so later changes to the caller's array do not reach the stored
			// buffer; a null Data throws here, after the entry has already been replaced.
			DataSet[sym_name].dataSource = new byte[Data.Length];
			Buffer.BlockCopy(Data, 0, DataSet[sym_name].dataSource, 0, Data.Length);

			return overWritten;
		}

		public bool SetLink(IItemBaseInformation ValueAccessable)
		{
			// Linking succeeds only when the item is IValueAccessable and data for its sym_name
			// was set beforehand; otherwise the method returns false and links nothing.
			IValueAccessable va = ValueAccessable as IValueAccessable;
			if (va == null)
			{
				return false;
			}

			DataSource ds;
			if (!GetData(ValueAccessable.sym_name, out ds))
			{
				return false;
			}

			va.SetDataSource(ds);
			return true;
		}

		public void SetAllData()
		{
			// Without a manager there is nowhere to push data, so the changed flags are left as
			// they are.
			if (hmManager == null)
			{
				return;
			}
			// An InvalidOperationException, such as the one a Dictionary enumerator raises when
			// DataSet changes during the loop, ends the pass quietly; entries not yet reached have
			// not had Configured called.
			try
			{
				foreach (KeyValuePair<string, DataSource> data in DataSet)
				{
					if (data.Value.IsChanged())
					{
						hmManager.SetDDSCacheData(data.Key, data.Value.dataSource);
						// Configured is called only after the push, so a buffer is marked
						// configured only once it has reached the cache.
						data.Value.Configured();
					}
				}
			}
			catch (System.InvalidOperationException)
			{
			}
		}
	}
}
