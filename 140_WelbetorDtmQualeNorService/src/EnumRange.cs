using System;
using System.Collections;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// Helper structure for enum based parameters, contains Alarm, Caption and Help Text fields
    /// </summary>
	public struct EnumAlmCapHlpTuple
    {
        /// <param name="alarm">Alarm enum value associated with Caption and HelpText</param>
        /// <param name="caption">Caption associated with Alarm code</param>
        /// <param name="help">Help Text associated with Alarm code</param>
        public EnumAlmCapHlpTuple(string alarm, string caption, string help)
		{
			Alarm = alarm;
			Caption = caption;
			Help = help;
		}
		public string Alarm;
		public string Caption;
		public string Help;
    }

    // NOTE: Enumeration here is just a range of values
	public class EnumRange
	{
        private ArrayList m_valueRange;
        private Hashtable m_captionList;

        #region Constructors

        public EnumRange() 
		{
            m_valueRange = new ArrayList();
            m_captionList = new Hashtable();
		}

        /// <summary>
        /// Constructs enum range using array of values and array of captions
        /// </summary>
        /// <param name="aValueRange">Array of values. Values must be convertable to Int64, e.g. 0, 255, "123"</param>
        /// <param name="aCaptionList">Array of captions to associcoiate with value array, e.g. "action_caption_1"</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="aValueRange"/> or paramref name="aCaptionList" is null.</exception>
        /// <exception cref="System.ArgumentException">Count of <paramref name="aValueRange"/> and <paramref name="aCaptionList" is not the same.</exception>
		public EnumRange( ArrayList aValueRange, ArrayList aCaptionList ) : this()
		{
            if (aValueRange == null || aCaptionList == null)
                throw new ArgumentNullException();

            if (aValueRange.Count != aCaptionList.Count )
                throw new ArgumentException();

            // Stores the caller's list by reference, so changes the caller makes later are seen
            // here.
            m_valueRange = aValueRange;
            Int64 valTmp = 0;
            try            
            {
                for (int i = 0; i < m_valueRange.Count; i++)
                {
                    valTmp = Int64.Parse(m_valueRange[i].ToString());
                    m_valueRange[i] = valTmp;
                    m_captionList.Add(valTmp, aCaptionList[i]);
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
		}
        #endregion
        #region Properties

        public int Count
        {
            get
            {
                return m_valueRange.Count;
            }
        }

        #endregion
        #region Interface

        /// <summary>
        /// Appends pair (new value / new caption) to the end of value / caption arrays
        /// </summary>
        /// <param name="nValue">Enum value to associate with caption. Must be zero or positive number</param>
        /// <param name="szCaption">Action Caption, e.g. "action_caption_1"</param>
        /// <exception cref="System.ArgumentException">It thrown when attempting to add negative number as enum value</param>
        public void AddValueCapPair(Int64 nValue, string szCaption)
        {
            AddItem(nValue, szCaption);
        }

        public void AddValueCapPair(Int64 nValue, EnumAlmCapHlpTuple tCaption)
        {
            AddItem(nValue, tCaption);
        }

        /// <summary>
        /// Duplicate values are ignored, and the first caption added for a value wins.
        /// </summary>
        protected void AddItem(Int64 nValue, object vCaption)
        {
            if (nValue < 0)
                throw new ArgumentException("Negative enum value is not allowed!");

            if (!m_captionList.ContainsKey(nValue))
                m_captionList.Add(nValue, vCaption);

            if (!m_valueRange.Contains(nValue))
                m_valueRange.Add(nValue);
        }

        /// <summary>
        /// Returns null for a value outside the current range even if a caption is still stored for
        /// it, such as after Synchronize narrowed the range.
        /// </summary>
        public string GetCaptionByValue(Int64 nValue)
        {
            if (!m_valueRange.Contains(nValue))
                return null;

            object oTmp = m_captionList[nValue];
            if (oTmp is String)
            {
                return (string)oTmp;
            }
            else if (oTmp is EnumAlmCapHlpTuple)
            {
                return ((EnumAlmCapHlpTuple)oTmp).Caption;
            }
            else
            {
                return null;
            }
        }

        public Int64 GetValueByIndex(int nIndex)
        {
            if ((nIndex < 0) || (nIndex >= m_valueRange.Count))
                throw new ArgumentOutOfRangeException();

            return (Int64)m_valueRange[nIndex];
        }

        public int GetIndexByValue(Int64 nValue)
        {
            for (int i = 0; i < m_valueRange.Count; i++)
            {
                if ((Int64)m_valueRange[i] == nValue)
                    return i;
            }
            return -1;
        }

        public bool ContainsValue(Int64 nValue)
        {
            return m_valueRange.Contains(nValue);
        }

        /// <summary>
        /// Returns caption by index in array of values associated with given enum
        /// </summary>
        /// <param name="nIndex">Index in value array. Must be non-negative and cannot exceed number of enum values stored in value array.</param>
        /// <returns>String object contains Caption associated with enum value under given index</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The index does not fit into range of value array.</exception>
        public string GetCaptionByIndex(int nIndex)
        {
            if ((nIndex < 0) || (nIndex >= m_valueRange.Count))
                throw new ArgumentOutOfRangeException();

            Int64 i64Value = GetValueByIndex(nIndex);
            return GetCaptionByValue(i64Value);
        }

        /// <summary>
        /// Unlike GetCaptionByValue, this ignores the value range and returns the raw stored
        /// caption object, or null.
        /// </summary>
        public object GetItemByValue(Int64 nValue)
        {
            return m_captionList[nValue];
        }

        /// <summary>
        /// Synchronizes value array with supplied value array containing
        /// existing enum values. Behaviour corresponds with datamodel
        /// enum definition.
        /// </summary>
        /// <param name="rhs">Array that contains the same or less valid enum values as current object's values array.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">It thrown when in source array some of values does not exist in enum value array.</param>
        public void Synchronize( ArrayList rhs )
        {
            if (rhs == null)
                return;

            foreach (Int64 i64Value in rhs)
            {
                // NOTE : need to check that enum values are corrrect
                if (!m_captionList.ContainsKey(i64Value))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            // NOTE : Only setup enum value, don't change caption list
            m_valueRange = rhs;
        }

        #endregion
    }
} // end of Welbetor.Dtm.QualeNor.Service
