using System;
using System.Collections;

namespace BelneDor
{
	/// <summary>
	///  List of ParInfo object.
	/// </summary>

	public class ParList : IEnumerator
	{

		/// <summary>
		/// Untyped storage; any non-ParInfo entries are skipped by the lookups.
		/// </summary>
		protected System.Collections.ArrayList m_paramList;

		/// <summary>
		///  Default constructor
		/// </summary>
		public ParList()
		{
			 // -1 means before the first item, as IEnumerator requires.
			 _position = -1;
			 m_paramList = new ArrayList();
		}

		/// <summary>
		/// Add a given parameter to parameter list.
		/// </summary>
		/// <param name="argParInfo"> </param>
		public virtual void AddParameter(ParInfo argParInfo)
		{
			this.m_paramList.Add(argParInfo);
		}
		/// <summary>
		/// Delete the given parameter from list.
		/// </summary>
		/// <param name="ParID"></param>
		/// <returns>
		///  the deleted parameter.
		///  null if the given ParID not exist in the list.
		/// </returns>
		public virtual ParInfo DeleteParameter(int  ParID)
		{
			// Only the first match is removed; a duplicate ParID stays in the list.
			int pos = GetIndexByID(ParID);
			if (pos < 0)
				return null;
			ParInfo pm = (ParInfo)m_paramList[pos];
			m_paramList.RemoveAt(pos);
			return pm;
		}
		/// <summary>
		/// Delete the given parameter from list.
		/// </summary>
		/// <param name="ParamID"></param>
		public virtual void DeleteParameter(string ParamID)
		{
			ParInfo p = GetItemByID(ParamID);
			if (p == null)
				return;
			this.m_paramList.Remove(p);
		}
		/// <summary>
		///  return parameter by ID
		/// </summary>
		/// <param name="ParID"></param>
		/// <returns></returns>
		public ParInfo  GetItemByID(int  ParID)
		{
			int pos = GetIndexByID(ParID);
			if (pos < 0)
				return null;
			return (ParInfo)m_paramList[pos];
		}
		/// <summary>
		///  return parameter by ID
		/// </summary>
		/// <param name="nameID"></param>
		/// <returns></returns>
		public ParInfo  GetItemByID(string nameID)
		{
			int pos= GetIndexByID(nameID) ;
			if (pos<0) 
				return null;
			else 
				return (ParInfo)m_paramList[pos];
		}

		/// <summary>
		///  Get an Parameter orece it's parameter label
		/// </summary>
		/// <param name="nameID"></param>
		/// <returns></returns>
		public ParInfo  GetItemByLabel(string nameID)
		{
			int pos= GetIndexByLabel(nameID)  ;
			if (pos<0) 
				return null;
			else
				return (ParInfo)m_paramList[pos];
		}
		public ParInfo GetItemAtIndex(int index)
		{
			// Out-of-range reads return null, while writes throw.
			if(index < 0 || index >= m_paramList.Count)
				return null;

			return (ParInfo)m_paramList[index];
		}
		public void SetItemAtIndex(int index, ParInfo parInfo)
		{
			if(index < 0 || index >= m_paramList.Count)
				throw new ArgumentOutOfRangeException();

			m_paramList[index] = parInfo;
		}
		/// <summary>
		///  neturn parameter by index
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>

		public ParInfo this[int i]
		{
			get {return GetItemAtIndex(i);}
			set {SetItemAtIndex(i, value);}
		}

		public int Size
		{
			get{return m_paramList.Count;}
		}
		public void Clear()
		{
			m_paramList.Clear();
		}
		/// <summary>
		///  get index of parameter by givin ID
		/// </summary>
		/// <param name="ParID"></param>
		/// <returns></returns>
		public int GetIndexByID(int ParID)
		{
			ParInfo pm;

			for(int i=0; i< m_paramList.Count; i++)
			{
				try
				{
					// A failed cast or null entry is swallowed so the search goes on.
					pm= (ParInfo)m_paramList[i];
					if (pm.ParID == ParID) 
						return i;
				}
				catch{} 
			}
			return -1;

		}
		/// <summary>
		///  get index of parameter by givin ID
		/// </summary>
		/// <param name="nameID"></param>
		/// <returns></returns>
		public int GetIndexByID(string nameID)
		{
			ParInfo pm;

			for(int i=0; i< m_paramList.Count; i++)
			{
				try
				{
					pm= (ParInfo)m_paramList[i];
					if (pm.NameID  == nameID) 
						return i;
				}
				catch{} 
			}
			return -1;

		}
		/// <summary>
		///  Get index of parameter orece it's label
		/// </summary>
		/// <param name="nameID"></param>
		/// <returns></returns>
		public int GetIndexByLabel(string nameID)
		{
			ParInfo pm;

			for(int i=0; i< m_paramList.Count; i++)
			{
				try
				{
					pm= (ParInfo)m_paramList[i];
					// Case-insensitive; a null label or null nameID throws inside the try and the
					// entry counts as no match.
					if (pm.Label.ToLower()  == nameID.ToLower()) 
						return i;
				}
				catch{} 
			}
			return -1;

		}
		/// <summary>
		///  get caption of specified bit(value in nvalue) of argname.
		/// </summary>
		/// <param name="nameID"></param>
		/// <param name="nValue"></param>
		/// <returns></returns>
		public string GetParamBitCaption(string nameID, long nValue)
		{
			// Returns an empty string when the parameter is missing, has no range, or is not a bit
			// enumeration.
			ParInfo pm= GetItemByID(nameID);  
			if (pm != null)
			{
				EnumRange range= pm.EnumRange;
				if (range == null || pm.VariableType != TVariableType.VARIABLETYPE_BITENUMERATION)
					return "";
				else
				{
					return range.GetCaptionByValue(nValue);
				}
			}
			return "";
		}

		#region "Implement IEnumerator interface"

		private int _position;//-1
		public bool MoveNext()
		{ 	
			// Position goes past Count on each extra call; Current then returns null.
			_position ++; 			
			return _position < m_paramList.Count;	
		}
		public void Reset()
		{ 
			_position = - 1; 
		}
		public object Current
		{	
			get
			{
				if(_position < m_paramList.Count && _position >= 0)
					return m_paramList[_position];
				else
					return null;
			}
		}
		/// <summary>
		/// Returns this object itself with its position reset, so two loops over the same list
		/// share one cursor and disturb each other.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			Reset();  
			return this;
		}

		#endregion

	}  //end of class ParList
}
