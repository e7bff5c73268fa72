using System;

namespace ServiceCommonUtils
{
	/// <summary>
	/// One device parameter of the service screens: its ID, label, status flags, value type and
	/// byte length, the value read from the device, the value to write and the text shown for it.
	/// Value and EditValue are stored as given, so their boxed type is whatever the decoder put in.
	/// </summary>
	public class ParameterInfo
	{
		protected int m_dwParID;
		protected string m_szNameID;
		protected string m_szLabel;
		protected string m_szFormat;
		protected TStatusType m_dwStatus;
		protected TVariableType m_wVarType;
		protected TValueType m_wDataType;
		protected EnumRange m_vEnumRange;
		protected object m_vValue;
		protected object m_vEditValue;
		protected int m_wByteLength;
		protected string m_DisplayValue;

		public ParameterInfo(string NameID, TStatusType argStatus, string argDispFormat, TValueType argType)
		{
			m_szNameID = NameID;
			m_szLabel = string.Empty;
			m_dwStatus = argStatus;
			m_szFormat = argDispFormat;
			m_wVarType = TVariableType.VARIABLETYPE_DEFAULT;
			m_wDataType = argType;
			m_DisplayValue = string.Empty;
		}

		public int ParID
		{
			get { return m_dwParID; }
			set { m_dwParID = value; }
		}

		public string NameID
		{
			get { return m_szNameID; }
			set { m_szNameID = value; }
		}

		public string Label
		{
			get { return m_szLabel; }
			set { m_szLabel = value; }
		}

		public string DisplayFormat
		{
			get { return m_szFormat; }
			set { m_szFormat = value; }
		}

		public TStatusType Status
		{
			get { return m_dwStatus; }
			set { m_dwStatus = value; }
		}

		public TVariableType VariableType
		{
			get { return m_wVarType; }
			set { m_wVarType = value; }
		}

		public TValueType Type
		{
			get { return m_wDataType; }
			set { m_wDataType = value; }
		}

		public EnumRange EnumRange
		{
			get { return m_vEnumRange; }
			set { m_vEnumRange = value; }
		}

		public object Value
		{
			get { return m_vValue; }
			set { m_vValue = value; }
		}

		public object EditValue
		{
			get { return m_vEditValue; }
			set { m_vEditValue = value; }
		}

		public int ByteLength
		{
			get { return m_wByteLength; }
			set { m_wByteLength = value; }
		}

		public string DisplayValue
		{
			get { return m_DisplayValue; }
			set { m_DisplayValue = value; }
		}
	}
}
