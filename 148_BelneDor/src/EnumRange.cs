using System;
using System.Collections;

namespace BelneDor
{
    /// <summary>
    /// Holds the alarm text, caption and help text of one enum entry; only Caption is read by
    /// GetCaptionByValue.
    /// </summary>
    public struct EnumAlmCapHlpTuple
    {
        public string	Alarm; 
        public string	Caption;
        public string	Help;

        public EnumAlmCapHlpTuple(string alarm, string caption, string help)
        {
            Alarm = alarm;
            Caption = caption;
            Help = help;
        }
    }

    /// <summary>
    /// the EnumRange class supports a list of enums for e.g. a param of type enum or a list
    /// in a combobox.
    /// each enum has a value and a caption. the caption is gotten from the list text id.
    /// </summary>
    public class EnumRange
    {
        /// <summary>
        /// list of valid enum values for this enumeration
        /// </summary>
        private ArrayList	m_valueRange;

        /// <summary>
        /// hashtable containing key-value pair. the key is an enum/bitenum value 
        /// and the captions correspondign to value, as caption is a textid, its the textid.
        /// </summary>
        private Hashtable	m_captionList; 

        /// <summary>
        /// default constructor
        /// </summary>
        public EnumRange()
        {
            // initialize the arraylist
            m_valueRange = new ArrayList();
            m_captionList = new Hashtable();
        }

        /// <summary>
        /// constructor taking two arrays as arguments. the first array contains the values of
        /// the enum/bitenum and the second array the corresp. caption
        /// this may fire an exception if the input args are null or a format exception if 
        /// the values in the arg1 cannot be parsed to long value.
        /// </summary>
        /// <param name="aValueRange"></param>
        /// <param name="aCaptionList"></param>
        public EnumRange(ArrayList aValueRange, ArrayList aCaptionList) : this()
        {
            if( (aValueRange == null) || (aCaptionList == null) )
                throw new ArgumentNullException();

            if(aValueRange.Count != aCaptionList.Count)
                throw new ArgumentException();

            // Stores each of the caller's values parsed as long, so lookups by long value find
            // them.
            long lValue = 0;

            try 
            {
                for(int i=0; i < aValueRange.Count; i++)
                {
                    lValue = long.Parse(aValueRange[i].ToString());
                    // A value that appears twice makes Hashtable.Add throw; this is rethrown as
                    // ArgumentException.
                    m_captionList.Add(lValue,aCaptionList[i]);
                    m_valueRange.Add(lValue);
                }
            }
            catch(Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// count of the list containing enum values
        /// </summary>
        public int Count
        {
            get { return m_valueRange.Count; }
        }

        public void AddValueCapPair(long nValue, string szCaption)
        {
            AddItem(nValue, szCaption);
        }

        public void AddValueCapPair(long nValue, EnumAlmCapHlpTuple tCaption)
        {
            AddItem(nValue, tCaption);
        }

        #region supporting routines

        protected void AddItem(long nValue, object vCaption)
        {
            // doesnot allow negative values
            if(nValue < 0)
                throw new ArgumentException("Negative enum value is not allowed!");
            
            // A duplicate value keeps its first caption; the later caption is ignored.
            if (!m_captionList.ContainsKey(nValue))
                m_captionList.Add(nValue, vCaption);

            // Values are stored boxed as long, and ArrayList.Contains compares by type, so an int
            // argument would not match.
            if (!m_valueRange.Contains(nValue))
                m_valueRange.Add(nValue);
        }

        /// <summary>
        /// for given value return the corresponding caption
        /// </summary>
        /// <param name="nValue"></param>
        /// <returns></returns>
        public string GetCaptionByValue(long nValue)
        {
            // does the value exist in our list of allowed values?
            if(!m_valueRange.Contains(nValue))
                return null;
                
            // A caption can be a plain string or an EnumAlmCapHlpTuple; any other type returns
            // null.
            object vItem = m_captionList[nValue];

            // depending on the type of the object, return the caption
            if (vItem is string)
                return vItem as string;
            else if(vItem is EnumAlmCapHlpTuple)
                return ((EnumAlmCapHlpTuple)vItem).Caption;

            return null;
        }

        public long GetValueByIndex(int nIndex)
        {
            // check range
            if(nIndex < 0 || nIndex >= m_valueRange.Count)
                throw new ArgumentOutOfRangeException();

            // The unboxing cast works only for values stored as long.
            return (long)m_valueRange[nIndex];
        }

        /// <summary>
        /// returns the index of the value in the array which stores the individual
        /// enum values.
        /// </summary>
        /// <param name="nValue"></param>
        /// <returns></returns> -1 returned if value is not present
        public int GetIndexByValue(long nValue)
        {
            for (int i = 0; i < m_valueRange.Count; i++)
            {
                if ( (long)m_valueRange[i] == nValue )
                    return i;
            }
            return -1;
        }

        public bool ContainsValue(long nValue)
        {
            return m_valueRange.Contains(nValue);
        }

        /// <summary>
        /// get the caption based on the given value
        /// this function just calls  GetValueByIndex() and GetCaptionByValue()
        /// one after another.
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns> null is returned if the value for given Index does not exist
        public string GetCaptionByIndex(int nIndex)
        {
            // range check
            if(nIndex < 0 || nIndex >= m_valueRange.Count)
                throw new ArgumentOutOfRangeException();

            long nValue = this.GetValueByIndex(nIndex);
            return this.GetCaptionByValue(nValue);
        }
        #endregion

        public object GetItemByValue(long nValue)
        {
            // Returns the raw stored caption object, either a string or a tuple, or null if the
            // value is missing.
            return this.m_captionList[nValue];
        }

        /// <summary>
        /// This function takes an arrayList which contains various values which are
        /// supposed valid
        /// Keeping this(=lhs) as laste,
        /// compare each key of lhs present in the Key o this, jus for verification
        /// 
        /// The Return is void because this function do all opertions on Enum Range itself
        /// 
        /// This may throw an exception
        /// </summary>
        /// <param name="rhs"></param> List of Values (Format:Long) to be assigned as ValueRange
        public void Synchronize(ArrayList rhs)
        {
            if(rhs == null)
                return;

            // The foreach unboxes every element to long, so an element of any other type throws
            // InvalidCastException.
            foreach (long lValue in rhs)
            {
                if (!m_captionList.ContainsKey(lValue))
                    throw new ArgumentOutOfRangeException();
            }

            // Every value is checked before anything changes, so a failure leaves the range as it
            // was. The caller's list replaces the old one, and the captions are kept for later use.
            this.m_valueRange = rhs;
        } //of Synchronize
    } //of class EnumRange
}
