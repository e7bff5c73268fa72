/*
 * A serializable image record. Its Set copies the base fields, and also the image fields when the
 * source is an IImage; SetConditional only forwards to the base class.
 */
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
	public class XmlImage : XmlItemBaseInformation
	{
		[System.Xml.Serialization.XmlElement]
		public MASKS masks { get; set; }
		[System.Xml.Serialization.XmlElement]
		public string path { get; set; }
		[System.Xml.Serialization.XmlElement]
		public DESC_REF link { get; set; }
		[System.Xml.Serialization.XmlElement]
		public BINARY_IMAGE entry { get; set; }

		public override void Set(IItemBaseInformation ibi)
		{
			base.Set(ibi);
			IImage image = ibi as IImage;
			// Other item kinds leave the image fields unchanged.
			if (image == null)
			{
				return;
			}
			masks = image.masks;
			path = image.path;
			link = image.link;
			entry = image.entry;
		}

		public override void SetConditional(HartManagedManager hmManager)
		{
			base.SetConditional(hmManager);
		}
	}
}
