using System;
using System.Collections;

namespace Welbetor.Dtm.QualeNor.Service
{

    //This is the list of all the parameters on the QualeNor screen
    public class ParameterInfoList: IEnumerator 
    {
        /// <summary>
        /// Holds ParameterInfo objects in insertion order; lookups scan it linearly, so the first
        /// match wins when IDs or labels repeat.
        /// </summary>
        protected ArrayList ParamArray;
        /// <summary>
        /// Enumeration cursor shared by every foreach over this list, so two enumerations at once,
        /// even nested, disturb each other.
        /// </summary>
        int _position;

        public ParameterInfoList()
        {
            // Start before the first item so the first MoveNext lands on index 0.
            _position = -1;
            ParamArray = new ArrayList();
        }

        //Add a parameter to the parameter list
        public virtual void AddParameter(ParameterInfo argParInfo)
        {
            // No duplicate check: a second item with the same ParID or NameID is stored but never
            // found by the lookups.
            ParamArray.Add(argParInfo);

        }

        // Delete by argument ParID
        public virtual ParameterInfo DeleteParameter(int ParID)
        {
            int index = GetIndexByID(ParID);

            // Unknown ParID: nothing is removed and null is returned.
            if (index < 0) return null;

            ParameterInfo info = (ParameterInfo)ParamArray[index];
            ParamArray.RemoveAt(index);

            return info;
        }

        //Delete paramater by argument NameId
        public virtual void DeleteParameter(string ParamID)
        {
            ParameterInfo pInfo = GetItemByID(ParamID);

            if (pInfo == null) return;

            // Removes the first element equal to pInfo, which is the object just found by NameID.
            ParamArray.Remove(pInfo);

        }

        public ParameterInfo GetItemByID(int ParID)
        {
            int index = GetIndexByID(ParID);

            if (index < 0) return null;

            return (ParameterInfo)ParamArray[index];

        }

        public ParameterInfo GetItemByID(string nameID)
        {
            int index = GetIndexByID(nameID);

            if (index < 0) return null;

            return (ParameterInfo)ParamArray[index];
        }

        public ParameterInfo GetItemByLabel(string nameID)
        {
            int index = GetIndexByLabel(nameID);

            if (index < 0) return null;

            return (ParameterInfo)ParamArray[index];

        }

        /// <summary>
        /// Returns the ParameterInfo interface of the item corresponding to 
        /// the position index within the list.  
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ParameterInfo GetItemAtIndex(int index)
        {
            // Out-of-range index gives null rather than an exception, so the indexer getter never
            // throws.
            if (index < 0 || index >= ParamArray.Count)
                return null;

            return (ParameterInfo)ParamArray[index];
        }


        /// <summary>
        /// Sets the ParameterInfo interface of the item corresponding to 
        /// the position index within the list.  
        /// </summary>
        /// <param name="index"></param>
        /// <param name="parInfo"></param>
        public void SetItemAtIndex(int index, ParameterInfo parInfo)
        {
            // The setter, unlike the getter, rejects an out-of-range index; it cannot append.
            if (index < 0 || index >= ParamArray.Count)
                throw new System.ArgumentOutOfRangeException();

            ParamArray[index] = parInfo;
        }

        //
        // Summary:
        //     Gets or sets the ParameterInfo of this list at the given index.
        // Parameters:
        //   i:
        //     The zero-based index into the list.
        public ParameterInfo this[int i]
        {
            get
            {
                return GetItemAtIndex(i);
            }
            set
            {
                SetItemAtIndex(i, value);
            }
        }

        //
        // Summary:
        //     Gets the number of items in this list.
        public int Size
        {
            get
            {
                return ParamArray.Count;
            }
        }


        //
        // Summary:
        //     Clears any entries in the parameter list.
        public void Clear()
        {
            ParamArray.Clear();
            return;
        }

        //
        // Summary:
        //     Gets numeric index in the Parameter list of the item with the Parameter ID as input.
        // Parameters:
        //   ParID:
        //     parameter ID
        // Returns:
        //     Index of the item or -1 if no such item exists.
        public int GetIndexByID(int ParID)
        {

            for (int i = 0; i < ParamArray.Count; i++)
            {
                // An element that is not a ParameterInfo, or a null entry, throws here and is
                // skipped.
                try
                {
                    ParameterInfo info = (ParameterInfo)ParamArray[i];
                    if (info.ParID == ParID)
                        return i;
                }
                catch
                {
                }
            }

            return -1;
        }

        //Gets numeric index in the Parameter list of the item with the name id as input.
        public int GetIndexByID(string nameID)
        {

            for (int i = 0; i < ParamArray.Count; i++)
            {
                try
                {
                    ParameterInfo info = (ParameterInfo)ParamArray[i];
                    // Exact, case-sensitive comparison of NameID.
                    if (info.NameID == nameID)
                        return i;
                }
                catch
                {
                }
            }

            return -1;
        }

        //
        // Summary:
        //     Gets numeric index in the Parameter list of the item with the parameter label as input. 
        // Parameters:
        //   nameID:
        //     parameter label
        // Returns:
        //     Index of the item or -1 if no such item exists.
        public int GetIndexByLabel(string nameID)
        {

            for (int i = 0; i < ParamArray.Count; i++)
            {
                try
                {
                    ParameterInfo info = (ParameterInfo)ParamArray[i];
                    // Case-insensitive comparison using the current culture; a null label or null
                    // nameID throws and the item is skipped, so a null nameID always yields -1.
                    if (info.Label.ToLower() == nameID.ToLower())
                        return i;
                }
                catch
                {
                }
            }

            return -1;
        }

        public string GetParamBitCaption(string nameID, long nValue)
        {
            ParameterInfo info = GetItemByID(nameID);
            if (info == null)
                return "";
                
            EnumRange enumRange = info.EnumRange;
            
            // Only bit-enumeration parameters with an enum range get a caption; anything else,
            // including an unknown nameID, yields an empty string.
            if ((enumRange == null) || (info.VariableType != TVariableType.VARIABLETYPE_BITENUMERATION))
                return "";

            return enumRange.GetCaptionByValue(nValue);

        }

        //Enumeration implemented(required for foreach)
        public bool MoveNext()
        {
            // Each call moves the cursor on, even past the end, until Reset.
            _position++;
            return (_position < ParamArray.Count);

        }
        public void Reset()
        {
            _position = -1;
        }

        public object Current
        {
            get
            {
                // Before the first MoveNext or past the end, Current is null rather than throwing.
                if ((_position < ParamArray.Count) && (_position >= 0))
                    return ParamArray[_position];
                return null;
            }
        }

        /// <summary>
        /// Returns this same object after Reset, so each foreach restarts the shared cursor.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            Reset();
            return this;
        }
    }
}
