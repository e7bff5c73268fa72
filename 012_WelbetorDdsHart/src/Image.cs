using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    public interface IImage : IItemBaseInformation
    {
        MASKS masks { get; set; }     // Attributes mask for image
        string path { get; set; } // Server path to the method
        DESC_REF link { get; set; } // Link to another item to addreess a binary image

        /// <summary>
        /// entry holds the image bytes themselves, while link points to another item that holds
        /// them. Which one applies is set by the native data.
        /// </summary>
        BINARY_IMAGE entry { get; set; } // Binary image data

    }

    [Serializable]
    public partial class Image : IImage, IDisposable
    {
        uint m_id;                          // item id
        string m_sym_name;                  // item symbol name
        string m_label;                     // item label
        string m_help;                      // item help
        uint m_validity;                    // item valid
        MASKS m_masks;                      // attributes mask
        string m_path;                      // Server path to the method
        DESC_REF m_link;                    // Link to another item to addreess a binary image
        BINARY_IMAGE m_entry;               // Binary image data

        // Constructor
        private Image()
        {
        }


        /// <summary>
        /// Builds the image from native data. The bytes end up in entry, not in pFlat.
        /// </summary>
        public static unsafe Image CreateImage(YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0066_0021* pFlat) { 
            Image img = new Image();
            img.SetFlat(pFlat);
            return img; 
        }


        // IImage interface implementaion        

        public virtual uint id {
            get { return m_id; }
            set { m_id = value; }
        }

        public virtual string sym_name {
            get { return m_sym_name; }
            set { m_sym_name = value; }
        }

        public virtual string label {
            get { return m_label; }
            set { m_label = value; }
        }

        public virtual string help {
            get { return m_help; }
            set { m_help = value; }
        }

        public virtual uint validity {
            get { return m_validity; }
            set { m_validity = value; }
        }

        public virtual ItemType type
        {
            get { return ItemType.IMAGE; }
        }

        public virtual MASKS masks {
            get { return m_masks; }
            set { m_masks = value; }
        }

        public virtual string path {
            get { return m_path; }
            set { m_path = value; }
        }

        public virtual DESC_REF link {
            get { return m_link; }
            set { m_link = value; }
        }

        public virtual BINARY_IMAGE entry {
            get { return m_entry; }
            set { m_entry = value; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
