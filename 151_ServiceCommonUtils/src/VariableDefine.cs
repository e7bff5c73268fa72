/*
 * Holds the definitions behind device reads and the parameter collection that the readers fill.
 * VariableDefine records one read: its pattern, block and parameter names, send items, receive
 * sub-index, byte order and size. TestKeyVariable is a plain holder of test-key numbers and a
 * label. ParameterInfoList wraps an ArrayList of ParameterInfo with linear lookups by numeric ID,
 * name ID or label, and acts as its own enumerator through one shared cursor.
 */
using System;
namespace ServiceCommonUtils
{
 	public class TestKeyVariable{
		
		public int TestKey1_1;
		public int TestKey1_2;
		public int ReplyKeyNo;
		public string Label;
		public int Translate;
		public int Getting;
		public int Other;

		public TestKeyVariable(int argTestKey1_1, int argTestKey1_2, int argReplyKeyNo, string argLabel, int translate, int getting, int other){
			TestKey1_1 = argTestKey1_1;
			TestKey1_2 = argTestKey1_2;
			ReplyKeyNo = argReplyKeyNo;
			Label = argLabel;
			Translate = translate;
			Getting = getting;
			Other = other;
		}
	}

	public class VariableDefine
	{
		/// <summary>
		/// 0, 1 and 2 select the plain, history and memory read paths in BaseDeviceReader; other
		/// values are ignored there.
		/// </summary>
		public int m_nPattern;
		public string m_strBlockTag;
		public string m_strSendParamName;
		public int m_nSendIndex;
		public int m_nSendSubIndex;
		/// <summary>
		/// Sent as the first history selector (low 16 bits) or as the four-byte memory address.
		/// </summary>
		public uint m_nSendItem1;
		public int m_nSendItem2;
		public string m_strRecParamName;
		public int m_nRecIndex;
		/// <summary>
		/// 0 means the receive parameter is read without a sub-index.
		/// </summary>
		public int m_nRecSubIndex;
		/// <summary>
		/// True switches decoding to little-endian by byte length, for integral types only.
		/// </summary>
		public bool m_nReverse;
		public int m_nParamType;
		public string m_strDispFormat;
		public string m_strLabel;
		public int m_nParamSize;
	
		/// <summary>
		/// Parameter order differs from field order: nParamSize comes before strDispFormat and
		/// strLabel, so positional calls must follow this list.
		/// </summary>
		public VariableDefine(
			int nPattern, 
			string strBlockTag, 
			string strSendParamName, 
			int nSendIndex, 
			int nSendSubIndex, 
			uint nSendItem1, 
			int nSendItem2, 
			string strRecParamName, 
			int nRecIndex, 
			int nRecSubIndex, 
			bool nReverse, 
			int nParamType, 
			int nParamSize, 
			string strDispFormat, 
			string strLabel)
		{
			m_nPattern = nPattern;
			m_strBlockTag = strBlockTag;
			m_strSendParamName = strSendParamName;
			m_nSendIndex = nSendIndex;
			m_nSendSubIndex = nSendSubIndex;
			m_nSendItem1 = nSendItem1;
			m_nSendItem2 = nSendItem2;
			m_strRecParamName = strRecParamName;
			m_nRecIndex = nRecIndex;
			m_nRecSubIndex = nRecSubIndex;
			m_nReverse = nReverse;
			m_nParamType = nParamType;
			m_strLabel = strLabel;
			m_strDispFormat = strDispFormat;
			m_nParamSize = nParamSize;
		}
	}

	public class ParameterInfoList:System.Collections.IEnumerator
	{
		/// <summary>
		/// Holds ParameterInfo entries in insertion order; duplicates are allowed, and lookups
		/// return the first match.
		/// </summary>
		protected System.Collections.ArrayList ParamArray;
		/// <summary>
		/// Shared enumeration cursor; -1 means before the first item.
		/// </summary>
		private int _position;

		public ParameterInfoList()
		{
			_position = -1;
			ParamArray = new System.Collections.ArrayList();
		}

		public virtual void AddParameter(ParameterInfo argParInfo)
		{
			ParamArray.Add(argParInfo);
		}
		
		/// <summary>
		/// Removes the first entry with this ParID and returns it, or returns null when none
		/// matches.
		/// </summary>
		public virtual ParameterInfo DeleteParameter(int ParID)
		{
			int index = GetIndexByID(ParID);
			if (index < 0)
			{
				return null;
			}
			ParameterInfo rtnparinfo = (ParameterInfo)ParamArray[index];
			ParamArray.RemoveAt(index);
			return rtnparinfo;
		}

        public virtual void DeleteParameter(string ParamID)
		{
			ParameterInfo pi = GetItemByID(ParamID);
			if(pi == null)
			{
				return;
			}
			ParamArray.Remove(pi);
		}
		
		public ParameterInfo GetItemByID(int ParID)
		{
			int index = GetIndexByID(ParID);
			if(index  < 0 )
			{
				return null;
			}
			return (ParameterInfo)ParamArray[index];
		}

		public ParameterInfo GetItemByID(string nameID)
		{
			int index = GetIndexByID(nameID);
			if(index  < 0 )
			{
				return null;
			}
			return (ParameterInfo)ParamArray[index];
		}

		public ParameterInfo GetItemByLabel(string nameID)
		{
			int index = GetIndexByLabel(nameID);
			if(index  < 0 )
			{
				return null;
			}
			return (ParameterInfo)ParamArray[index];
		}

		/// <summary>
		/// Out-of-range reads give null, while SetItemAtIndex throws for the same index.
		/// </summary>
		public ParameterInfo GetItemAtIndex(int index)
		{
			if(index  < 0 || index >= ParamArray.Count)
				return null;
			
			return (ParameterInfo)ParamArray[index];
		}

		public void SetItemAtIndex(int index, ParameterInfo parInfo)
		{
			if(index  < 0 || index >= ParamArray.Count)
				throw new System.ArgumentOutOfRangeException();

			ParamArray[index] = parInfo;
		}
		
		public ParameterInfo this[int i]
		{
			get { return GetItemAtIndex(i); }
			set { SetItemAtIndex(i, value); }
		}
		
		public int Size{
			get{return ParamArray.Count;}
		}


		public void Clear()
		{
			ParamArray.Clear();
		}
		
	
		/// <summary>
		/// Linear scan. Exceptions for a single item, such as a non-ParameterInfo element, are
		/// swallowed so the scan continues, and -1 means not found.
		/// </summary>
		public int GetIndexByID(int ParID)
		{
			int Count = ParamArray.Count;
			ParameterInfo parinfo;
			for(int i = 0; i< Count; i++)
			{
				try
				{
					parinfo = (ParameterInfo)ParamArray[i];
					if (parinfo.ParID == ParID)
						return i ;
				}
				catch{}
			}

			return -1;
		}

		public int GetIndexByID(string nameID)
		{
			int Count = ParamArray.Count;
			ParameterInfo parinfo;
			for(int i = 0; i< Count; i++)
			{
				try
				{
					parinfo = (ParameterInfo)ParamArray[i];
					if (parinfo.NameID == nameID)
						return i ;
				}
				catch{}
			}

			return -1;
		}

		public int GetIndexByLabel(string nameID)
		{
			int Count = ParamArray.Count;
			ParameterInfo parinfo;
			for(int i = 0; i< Count; i++)
			{
				try
				{
				parinfo = (ParameterInfo)ParamArray[i];
					// Case-insensitive match; a null label or a null nameID throws inside the try
					// and counts as no match.
					if (parinfo.Label.ToLower() == nameID.ToLower())
						return i ;
				}
				catch{}
			}
			return -1;
		}

		/// <summary>
		/// Returns the caption for nValue only when the named entry is a bit enumeration with an
		/// enum range; otherwise it returns an empty string.
		/// </summary>
		public string GetParamBitCaption(string nameID, long nValue)
		{
			ParameterInfo pInfo = GetItemByID(nameID);
			if (pInfo != null)
			{
				EnumRange enumRange = pInfo.EnumRange;
				if(enumRange == null || pInfo.VariableType != TVariableType.VARIABLETYPE_BITENUMERATION)
					return("");

				return (enumRange.GetCaptionByValue(nValue));
			}
			else
				return ("");

		}

		#region IEnumerator Members

		public bool MoveNext()
		{
 			_position++;
			return (_position < ParamArray.Count);
		}

		public void Reset()
		{
			_position = -1;
		}

		/// <summary>
		/// Returns null instead of throwing when the cursor is before the start or past the end.
		/// </summary>
		public object Current
		{
			get
			{
				try
				{
					return ParamArray[_position];
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Returns the list itself after resetting it, so two loops over the same list at once
		/// advance the same cursor.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			this.Reset();
			return (this);
		}
		#endregion
	}
}
