/*
 * Maps non-negative long enum values to captions. Each caption is either a plain string or an
 * EnumAlmCapHlpTuple, whose Caption part is used for display. An ArrayList keeps the values in
 * display order and gives index access, while a Hashtable keyed by the boxed long holds the
 * captions. Lookups by value check the list first. A value that Synchronize drops from the list
 * therefore reads as absent, even though its caption stays in the table.
 */
using System;
using System.Collections;


namespace ServiceCommonUtils
{
    /// <summary>
    /// Alarm[string], Caption[string], Help[string]
    /// </summary>
    public struct EnumAlmCapHlpTuple
    {
        public string Alarm;
        public string Caption;
        public string Help;
        public EnumAlmCapHlpTuple(string alarm, string caption, string help)
        {
            Alarm = alarm;
            Caption = caption;
            Help = help;
        }
    }

    /// <summary>
    /// EnumRange <long, object: string or EnumAlmCapHlpTuple>
    /// </summary>
    public class EnumRange
    {
        private ArrayList m_valueRange;
        private Hashtable m_captionList;

        /// <summary>
        /// The list-based constructor chains here, so the caption table exists before its loop
        /// runs.
        /// </summary>
        public EnumRange()
        {
            m_valueRange = new ArrayList();
            m_captionList = new Hashtable();
        }
        /// <summary>
        /// Each list value must parse as a long, and duplicates make the Hashtable throw. The
        /// parsed values are stored in a new list, not in the caller's list.
        /// </summary>
        public EnumRange(ArrayList aValueRange, ArrayList aCaptionList) : this ()
        {
            if (aValueRange == null || aCaptionList == null)
            {
                throw new ArgumentNullException();
            }

            if (aValueRange.Count != aCaptionList.Count)
            {
                throw new ArgumentException();
            }

            // The range holds the parsed values boxed as long, so the long casts in
            // GetValueByIndex hold.
            m_valueRange = new ArrayList(aValueRange.Count);

            long value = 0;
            try
            {
                for (int i = 0; i < aValueRange.Count; i++)
                {
                    // Any element whose text parses is accepted, e.g. the int 3 and the string "3"
                    // both become 3L. Negative values are not rejected here, unlike in AddItem.
                    value = long.Parse(aValueRange[i].ToString());
                    m_captionList.Add(value, aCaptionList[i]);
                    m_valueRange.Add(value);
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
        }


        public int Count
        {
            get
            {
                return m_valueRange.Count;
            }
        }

        public void AddValueCapPair(long nValue, string szCaption)
        {
            AddItem(nValue, szCaption);
        }

        public void AddValueCapPair(long nValue, EnumAlmCapHlpTuple tCaption)
        {
            AddItem(nValue, tCaption);
        }

        protected void AddItem(long nValue, object vCaption)
        {
            if (nValue < 0)
            {
                throw new ArgumentException("Negative enum value is not allowed!");
            }

            // A repeated value keeps its first caption and its first position; the new caption is
            // dropped without error.
            if (!m_captionList.ContainsKey(nValue))
            {
                m_captionList.Add(nValue, vCaption);
            }

            if (!m_valueRange.Contains(nValue))
            {
                m_valueRange.Add(nValue);
            }
        }

        public string GetCaptionByValue(long nValue)
        {
            if (!m_valueRange.Contains(nValue))
            {
                // Returns null for a value that is not in the list, and also for a caption of any
                // other type.
                return null;
            }

            object objCaption = m_captionList[nValue];
            if (objCaption is string)
            {
                return (string)objCaption;
            }
            else if (objCaption is EnumAlmCapHlpTuple)
            {
                return ((EnumAlmCapHlpTuple)objCaption).Caption;
            }

            return null;
        }

        public long GetValueByIndex(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_valueRange.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The cast holds because every entry is added as a boxed long.
            return (long)m_valueRange[nIndex];
        }

        public int GetIndexByValue(long nValue)
        {
            for (int i = 0; i < m_valueRange.Count; i++)
            {
                if ((long)m_valueRange[i] == nValue)
                {
                    return i;
                }
            }
            // A linear scan; -1 means the value is not in the list.
            return -1;
        }

        public bool ContainsValue(long nValue)
        {
            return m_valueRange.Contains(nValue);
        }

        public string GetCaptionByIndex(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_valueRange.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            long nValue = GetValueByIndex(nIndex);

            return GetCaptionByValue(nValue);
        }

        public object GetItemByValue(long nValue)
        {
            // Reads the table directly. Unlike GetCaptionByValue, it still returns captions for
            // values Synchronize removed from the list, and it returns null for unknown values.
            return m_captionList[nValue];
        }

        public void Synchronize(ArrayList rhs)
        {
            if (rhs == null)
            {
                return;
            }

            // Each item is unboxed as long, so a list holding any other type, such as boxed int,
            // throws InvalidCastException before anything changes. Every item must already have a
            // caption.
            foreach (long item in rhs)
            {
                if (!m_captionList.ContainsKey(item))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            // The caller's list is kept by reference, not copied, so later changes to it change
            // this range's order and contents.
            m_valueRange = rhs;
        }
    }
}
