/*
 * Parses a schema-validated configuration XML into the objects the program's views use: a
 * parameter list from VARIABLES, display areas from PARDIS_AREA, and plain labels plus
 * per-language translation tables from LABELS. The constructor loads the schema and builds
 * name-to-enum lookup tables, and Open wraps the file in a validating reader. Read then walks the
 * document once. It hands each recognised block to a helper that consumes nodes on the shared
 * m_reader up to that block's end tag, leaving the reader where the next step expects it. Results
 * are fetched afterwards through the Get methods. LABELS must follow VARIABLES for labels to
 * attach to parameters, because the lookups use the list built so far.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;


namespace BelneDor
{
	using SDKTYPELIBLib;

	/// <summary>
	/// Summary description for CXMLClasses.
	/// </summary>

	public class CXMLReader
	{
		#region Variables Declaration
			/// <summary>
			/// True while the LANG block being parsed has ID "EN" in any letter case. Only then are
			/// label, tooltip and enum texts stored on the parameter objects; other languages only
			/// feed the translation tables.
			/// </summary>
			private	bool	m_bDefaultLang = true;
			/// <summary>
			/// Maps each LANG ID to its own Hashtable of resource ID to text. It is recreated at
			/// every LABELS block and stays null until one has been read.
			/// </summary>
			private Hashtable			htTranslations	= null;
			/// <summary>
			/// The table of the LANG block currently being parsed; AddToResource writes into it and
			/// drops text while it is still null.
			/// </summary>
			private Hashtable			htCurrentLanguage;
			private XmlValidatingReader m_reader;
			private XmlTextReader treader;
			private XmlSchemaCollection xsc;
			/// <summary>
			/// PardisArea objects in file order, handed out one at a time by GetPardisListNext.
			/// </summary>
			private ArrayList			aPardisList;
			private SdkActXParList			aSdkParList;
			private ArrayList			aLabelList;

			private string				fileName = "";
			/// <summary>
			/// Cursor into aPardisList used by GetPardisListNext.
			/// </summary>
			private int					pardisReturnIndex = 0;
			
			/// <summary>
			/// Lookup tables filled by the constructor: DD_ type names to SDK value and variable
			/// types, HANDLING attribute values to status flags, and STATUS_CLASS values to status
			/// categories.
			/// </summary>
			private Hashtable htDataType;
			private Hashtable htHandling;
			private Hashtable htVarType;
			private Hashtable htCategory;
		#endregion

		#region Constructor
		/// <summary>
		/// Compiles the schema once so every file opened later is checked against it. Any failure
		/// while loading it, whether the path is missing or the schema is invalid, surfaces as
		/// FileNotFoundException carrying the original message and inner exception.
		/// </summary>
		public CXMLReader(string schemaPath)
		{
			xsc = new XmlSchemaCollection();
			try
			{
				// The first parameter of Add is TargetNamespace. affects
				//				where element is used.
				xsc.Add(null,new XmlTextReader(schemaPath));
			}
			catch(Exception e)
			{
				throw new System.IO.FileNotFoundException(e.Message, e);
			}
			htDataType = new Hashtable();
			htHandling = new Hashtable();
			htVarType = new Hashtable();
			htCategory = new Hashtable();

			// A DD_ name missing from htDataType or htVarType makes the casts in GetParInfoFromXml
			// throw, because Hashtable returns null for an absent key and null cannot be unboxed
			// to an enum.
			htDataType.Add("DD_VISIBLE_STR", TValueType.VALTYPE_STRING);
			htDataType.Add("DD_VISIBLE_STR_PACKED", TValueType.VALTYPE_PACKEDASCII);
			htDataType.Add("DD_BIT_ENUM32", TValueType.VALTYPE_INT64);
			htDataType.Add("DD_BIT_ENUM16", TValueType.VALTYPE_UINT16);
			htDataType.Add("DD_BIT_ENUM8", TValueType.VALTYPE_BYTE);

			htDataType.Add("DD_ENUM16", TValueType.VALTYPE_UINT16);
			htDataType.Add("DD_ENUM8", TValueType.VALTYPE_BYTE);
			htDataType.Add("DD_FLOAT", TValueType.VALTYPE_SINGLE);
			htDataType.Add("DD_DOUBLE", TValueType.VALTYPE_DOUBLE);
			htDataType.Add("DD_INT32", TValueType.VALTYPE_INT32);
			htDataType.Add("DD_INT24", TValueType.VALTYPE_INT32);
			htDataType.Add("DD_INT16", TValueType.VALTYPE_INT16);
			htDataType.Add("DD_INT8", TValueType.VALTYPE_BYTE);
			htDataType.Add("DD_ULONG", TValueType.VALTYPE_INT64);
			htDataType.Add("DD_UINT32", TValueType.VALTYPE_UINT32);
			htDataType.Add("DD_UINT24", TValueType.VALTYPE_INT32);
			htDataType.Add("DD_UINT16", TValueType.VALTYPE_INT32);
			htDataType.Add("DD_UINT8", TValueType.VALTYPE_BYTE);
			htHandling.Add("READWRITE",	 TStatusType.PS_READWRITEABLE);
			htHandling.Add("READONLY",	 TStatusType.PS_READABLE);
			htHandling.Add("WRITEONLY",	 TStatusType.PS_WRITEABLE);

			htVarType.Add("DD_VISIBLE_STR", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_VISIBLE_STR_PACKED", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_FLOAT", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_DOUBLE", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_INT32", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_INT24", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_INT16", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_INT8", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_ULONG", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_UINT32", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_UINT24", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_UINT16", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_UINT8", TVariableType.VARIABLETYPE_DEFAULT);
			htVarType.Add("DD_ENUM8", TVariableType.VARIABLETYPE_ENUMERATION);
			htVarType.Add("DD_ENUM16", TVariableType.VARIABLETYPE_ENUMERATION);
			htVarType.Add("DD_BIT_ENUM8", TVariableType.VARIABLETYPE_BITENUMERATION);   
			htVarType.Add("DD_BIT_ENUM16", TVariableType.VARIABLETYPE_BITENUMERATION);   
			htVarType.Add("DD_BIT_ENUM32", TVariableType.VARIABLETYPE_BITENUMERATION);   

		    htCategory.Add("BIT_WARNING", TStatusCategory.STATUS_WARNING);
            htCategory.Add("BIT_ERROR", TStatusCategory.STATUS_ERROR);
            htCategory.Add("PARAM", TStatusCategory.PARAM);
            htCategory.Add("LABEL", TStatusCategory.LABEL);
		}
		~CXMLReader()
		{
			Close();
			GC.SuppressFinalize(this);
		}
		#endregion

		#region XML File Functions

		/// <summary>
		/// Prepares validated reading of one file. It must precede each Read, because Read closes
		/// the reader when it finishes.
		/// </summary>
		public void Open(string fn)
		{
			m_reader = null;
			fileName = fn;
			ValidationEventHandler validationEvent = new ValidationEventHandler (ValidationCallback);
			try
			{
				// Open the Xml file to be parsed
				treader = new XmlTextReader (fn);
				m_reader = new XmlValidatingReader(treader);
				// With no resolver, external entities and DTD references in the file are not
				// fetched.
				m_reader.XmlResolver = null;
				m_reader.Schemas.Add(xsc);
				m_reader.ValidationType = ValidationType.Schema;
				// With a handler attached, schema violations are reported to ValidationCallback
				// instead of being thrown by the validating reader.
				m_reader.ValidationEventHandler += validationEvent;
			}
			catch(Exception e)
			{
				// Closes before rethrowing so a partly built reader is released; the failure is
				// rethrown as XmlException with the file name prepended.
				Close();
				throw new XmlException(fn + " xml validation error:" +e.Message);
			}
		}
		public void Close()
		{
			fileName = "";
     		if ( m_reader != null) 
				m_reader.Close();
		}
		#endregion
		#region Main Interactive Functions
		/// <summary>
		/// Rebuilds all results from scratch on each call, so earlier lists are replaced rather
		/// than merged. Any exception, including one from the helpers, is rethrown as a plain
		/// Exception whose message includes the parse error text. The reader is closed either way,
		/// so Open is needed again before the next Read.
		/// </summary>
		public void Read ()
		{
			if ( m_reader == null) 
			{
				throw new Exception("xml reader is null");
			}
			
			aPardisList = new ArrayList();
			pardisReturnIndex = 0;
			aSdkParList = new SdkActXParList() ;
			aLabelList  = new ArrayList();
			try
			{
				while (m_reader.Read()) 
				{
					switch (m_reader.NodeType) 
					{
						case  XmlNodeType.Element:
							// PARDIS_AREA, VARIABLES and LABELS are matched by name only. Their
							// helpers read on from the start tag to the matching end tag, so this
							// loop never sees the nodes inside them.
							if (m_reader.Name == "PARDIS_AREA")
							{
								PardisArea pAreaItem = new PardisArea();
								pAreaItem.Name	= m_reader.GetAttribute("NAME");
								if(m_reader.GetAttribute("WRITE_MENU") != null)
								{
									pAreaItem.WriteMenu = m_reader.GetAttribute("WRITE_MENU");
								}
								// NAME and the optional WRITE_MENU are set before the area's
								// children are added.
								AddPardisTable(ref pAreaItem);		
								aPardisList.Add(pAreaItem);

							}
							if(m_reader.Name == "VARIABLES")  
							{
								AddVariableTable();
							}
							if(m_reader.Name == "LABELS")  
							{
								AddLabelTable();
							}
							break;
						case XmlNodeType.EndElement:
							break;
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception("Error parsing config xml file "+e.Message);
			}
			finally
			{
				Close();
			}
		}//read
		/// <summary>
		/// Consumes the children of one PARDIS_AREA up to its end tag, adding a variable, label,
		/// group or tree view entry for each recognised child; other elements are passed over.
		/// Elements are matched at any depth, so nested content not consumed by a sub-helper is
		/// also inspected here.
		/// </summary>
		protected void AddPardisTable(ref PardisArea pArea)
		{
			bool  bDone = false;
			while (!bDone) 
			{
				m_reader.Read();	
				switch (m_reader.NodeType) 
				{
					case XmlNodeType.Element:
						if(m_reader.Name == "VARIABLE_PARDIS") 
							pArea.Add(GetVarPardisEntryFromXml());
						if (m_reader.Name  == "LABEL_PARDIS") 
							pArea.Add(GetLblPardisEntryFromXml());
						if(m_reader.Name == "GROUP_PARDIS")	
						{
							PardisGroup	pGroupItem = new PardisGroup();
							pGroupItem.Name = m_reader.GetAttribute("LABEL_REF");
							if(m_reader.GetAttribute("WRITE_MENU") != null)
							{
								pGroupItem.WriteMenu = m_reader.GetAttribute("WRITE_MENU");
							}
							GetGrpPardisEntryFromXml(ref pGroupItem);
							pArea.Add(pGroupItem);
						}
						if(m_reader.Name == "TREEVIEW_PARIDS")	
							pArea.Add(GetTrvPardisEntryFromXml()); 
						break;
					case XmlNodeType.EndElement:
						if (m_reader.Name  == "PARDIS_AREA") 
							bDone = true;
						break;
				}
			}
		}
		/// <summary>
		/// Collects VAR_DEC, ARR_DEC and COLL_DEC declarations into aSdkParList until the VARIABLES
		/// end tag. Each sub-helper returns only after its own end tag, so this loop resumes on the
		/// next declaration.
		/// </summary>
		protected void AddVariableTable()
		{
			bool  bDone = false;
			while (!bDone) 
			{
				m_reader.Read();	
				switch (m_reader.NodeType) 
				{
					case XmlNodeType.Element:
						if(m_reader.Name == "VAR_DEC")	
							aSdkParList.AddParameter(GetParInfoFromXml());  
						else if  ( m_reader.Name == "ARR_DEC") 
							aSdkParList.AddParameter(GetDDArrFromXml());  
						else if  ( m_reader.Name == "COLL_DEC") 
							aSdkParList.AddParameter(GetDDCollFromXml());  
						break;
					case XmlNodeType.EndElement:
						if (m_reader.Name  == "VARIABLES") 
						{
							bDone = true;
						}
						break;
				}
			}
		}
		/// <summary>
		/// Reads the LABELS block. Each LANG starts a new resource table registered in
		/// htTranslations. Each ID is attached to the matching parameter, or kept as a standalone
		/// LabelInfo when no parameter has that ID. A repeated LANG ID makes Hashtable.Add throw,
		/// which is rethrown as a parse error.
		/// </summary>
		protected void AddLabelTable()
		{
			try
			{
				htTranslations = new Hashtable();
				bool  bDone = false;
				ParInfo	ptrParLink=null;
				while (!bDone) 
				{
					m_reader.Read();	
					switch (m_reader.NodeType) 
					{
						case XmlNodeType.Element:
							if(m_reader.Name == "LANG")	
							{
								string langID   = m_reader.GetAttribute("ID");
								if(langID.ToUpper() == "EN")
									m_bDefaultLang = true;
								else
									m_bDefaultLang = false;
								htCurrentLanguage = new Hashtable();
								htTranslations.Add(langID, htCurrentLanguage);
							}
							if(m_reader.Name == "ID") 	
							{
								string idName = m_reader.GetAttribute("NAME");
								// Matching succeeds only for parameters already collected from
								// VARIABLES earlier in the same Read.
								ptrParLink = aSdkParList.GetItemByID(idName);
								if ( ptrParLink != null)
								{
									GetLabelFromXml(ptrParLink);
								}
								else
								{
									// A new LabelInfo is made for each ID element, so an unmatched
									// ID that appears under several LANG blocks adds one entry per
									// language to aLabelList.
									LabelInfo	pLbl = new LabelInfo(idName, "");
									GetLabelFromXml(pLbl);
									aLabelList.Add(pLbl);
								}
							}
							break;
						case XmlNodeType.EndElement:

							if (m_reader.Name  == "ID") 
							{
								ptrParLink = null;
							}
							if (m_reader.Name  == "LABELS") 
							{
								bDone = true;
							}
							break;
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception("Error parsing config xml file "+e.Message);
			}
			finally
			{
				// The finally closes the reader and clears fileName once the LABELS block ends or
				// fails.
				Close();
			}
		}
		#endregion
		#region XML Pardis View Functions
		/// <summary>
		/// Builds an ActXItemID from the VAR_REF, BIT_INDEX and STATUS_CLASS attributes in whatever
		/// order they appear. An absent BIT_INDEX stays -1 and an absent STATUS_CLASS stays PARAM.
		/// For example, VAR_REF="P1" BIT_INDEX="3" STATUS_CLASS="BIT_ERROR" gives ActXItemID("P1",
		/// 3, STATUS_ERROR).
		/// </summary>
		protected object GetVarPardisEntryFromXml() 
		{
			string varIDRef = null;
			long lBitIndex = -1;
			TStatusCategory eBitStatusClass = TStatusCategory.PARAM;
			// The first attribute is read before the loop because MoveToNextAttribute starts after
			// the current one; STATUS_CLASS uses the htCategory lookup wherever it appears.
			m_reader.MoveToAttribute(0);
			if (m_reader.Name == "VAR_REF")
			{
				varIDRef = m_reader.Value;
			}
			if (m_reader.Name == "BIT_INDEX") 
			{
				lBitIndex = System.Convert.ToInt64(m_reader.Value);
			}
			if (m_reader.Name == "STATUS_CLASS")
			{
				eBitStatusClass = (TStatusCategory) htCategory[m_reader.Value];
			}
			while(m_reader.MoveToNextAttribute()) 
			{
				if (m_reader.Name == "VAR_REF")
				{
					varIDRef = m_reader.Value;
				}
				if (m_reader.Name == "BIT_INDEX") 
				{
					lBitIndex = System.Convert.ToInt64(m_reader.Value);
				}
				if (m_reader.Name == "STATUS_CLASS") 
				{
					eBitStatusClass = (TStatusCategory) htCategory[m_reader.Value];
				}
			}
			// Returns to the element node so the callers' Name and IsEmptyElement checks, and the
			// next Read, continue from the element rather than from an attribute.
			m_reader.MoveToElement();
			return new ActXItemID(varIDRef, lBitIndex, eBitStatusClass);
		}
		/// <summary>
		/// A label entry carries only its LABEL_REF, with bit index -1 and category LABEL.
		/// </summary>
		protected object GetLblPardisEntryFromXml()
		{
			string      ID	= m_reader.GetAttribute("LABEL_REF");
			TStatusCategory		idType = TStatusCategory.LABEL;
			return new ActXItemID(ID, -1, idType);
		}
		/// <summary>
		/// Fills a group with variable and label entries until the GROUP_PARDIS end tag; any other
		/// element inside the group is passed over.
		/// </summary>
		protected void GetGrpPardisEntryFromXml(ref PardisGroup pGrp)			
		{
			bool  bDone = false;
			while (!bDone) 
			{
				m_reader.Read();	
				switch (m_reader.NodeType) 
				{
					case XmlNodeType.Element:
						if(m_reader.Name == "VARIABLE_PARDIS") 
							pGrp.Add(GetVarPardisEntryFromXml());
						if (m_reader.Name  == "LABEL_PARDIS") 
							pGrp.Add(GetLblPardisEntryFromXml());
						break;
					case XmlNodeType.EndElement:
						if (m_reader.Name  == "GROUP_PARDIS") 
						{
							bDone = true;
						}
						break;
				}
			}
		}
		/// <summary>
		/// Same shape as a label entry; used here for tree view headers and roots.
		/// </summary>
		protected object GetHdrPardisEntryFromXml()
		{
			string      ID	= m_reader.GetAttribute("LABEL_REF");
			TStatusCategory		idType = TStatusCategory.LABEL;
			return new ActXItemID(ID, -1, idType);
		}
		/// <summary>
		/// Builds a tree. A non-empty TREEVIEW_HEADER or TREEVIEW_ROOT becomes the current node, so
		/// the entries that follow are added beneath it, and its end tag steps back to the parent.
		/// A self-closing header produces no end tag, which is why MoveToCurrent is skipped for it;
		/// this keeps each MoveToCurrent paired with exactly one MoveToParent.
		/// </summary>
		protected object  GetTrvPardisEntryFromXml()
		{
			bool  bDone = false;
			PardisTreeView pTreeView = new PardisTreeView(); 
			while (!bDone) 
			{
				m_reader.Read();	
				switch (m_reader.NodeType) 
				{
					case XmlNodeType.Element:
						if(m_reader.Name == "VARIABLE_PARDIS") 
							pTreeView.AddChild((ActXItemID)GetVarPardisEntryFromXml());
						if (m_reader.Name  == "TREEVIEW_HEADER" || m_reader.Name == "TREEVIEW_ROOT") 
						{
							pTreeView.AddChild((ActXItemID)GetHdrPardisEntryFromXml());
							if(!m_reader.IsEmptyElement)
							{
								pTreeView.MoveToCurrent();
							}
						}
						break;
					case XmlNodeType.EndElement:
						if (m_reader.Name  == "TREEVIEW_HEADER" || m_reader.Name == "TREEVIEW_ROOT") 
						{
							pTreeView.MoveToParent();
						}

						if (m_reader.Name  == "TREEVIEW_PARIDS") 
						{
							bDone = true;
						}
						break;
				}
			}
			return pTreeView;

		}


		#endregion
        #region XML Variables View Functions
		/// <summary>
		/// Only VAR_ID is taken from an array declaration, and its content is skipped up to the
		/// ARR_DEC end tag. A self-closing element returns at once because no end tag will follow;
		/// reading on would consume the nodes of the next declaration.
		/// </summary>
		protected DDArray GetDDArrFromXml()
		{
			DDArray	pParNew	= new DDArray();
			bool	done	= false;
			pParNew.NameID = m_reader.GetAttribute("VAR_ID");
			if(m_reader.IsEmptyElement)
			{
				return pParNew;
			}
			while(!done)
			{
				m_reader.Read();
				XmlNodeType nType = m_reader.NodeType;
				switch(nType)
				{
					case XmlNodeType.EndElement:
						if(m_reader.Name =="ARR_DEC")
						{	
							done = true;
						}
						break;
					default:
						break;
				}
			}	
			return pParNew;
		}
		/// <summary>
		/// Works like GetDDArrFromXml, but for COLL_DEC.
		/// </summary>
		protected DDCollection GetDDCollFromXml()
		{
			DDCollection	pParNew	= new DDCollection();
			bool	done = false;
			pParNew.NameID = m_reader.GetAttribute("VAR_ID");
			if(m_reader.IsEmptyElement)
			{
				return pParNew;
			}
			while(!done)
			{
				m_reader.Read();
				XmlNodeType nType = m_reader.NodeType;
				switch(nType)
				{
					case XmlNodeType.EndElement:
						if(m_reader.Name =="COLL_DEC")
						{	
							done = true;
						}
						break;
					default:
						break;
				}
			}	
			return pParNew;
		}


		/// <summary>
		/// Builds a ParInfo from a VAR_DEC. DATATYPE gives the byte length and the value and
		/// variable types, GUI_FORMAT the display format, MODIFIER the status flags, and MAX and
		/// MIN the range text.
		/// </summary>
		protected ParInfo GetParInfoFromXml()
		{
			ParInfo	pParNew	= new ParInfo();
			bool	done = false;
			pParNew.NameID = m_reader.GetAttribute("VAR_ID");
			if(m_reader.IsEmptyElement)
			{
				return pParNew;
			}
			while(!done)
			{
				m_reader.Read();
				switch(m_reader.NodeType)
				{
					case XmlNodeType.Element:
						if(m_reader.Name == "DATATYPE")	
						{
							if (m_reader.GetAttribute("SIZE_IN_BIT") != null)
							{
								int sizeInBit = int.Parse(m_reader.GetAttribute("SIZE_IN_BIT"));
								// Integer division: SIZE_IN_BIT 24 gives 3 bytes, 12 gives 1.
								pParNew.ByteLength = sizeInBit / 8;
							}
							string childName = GetChildText();
							pParNew.Type = ((TValueType)htDataType[childName]);
							pParNew.VariableType =((TVariableType)htVarType[childName]);
						}
						if (m_reader.Name == "GUI_FORMAT")
						{
							pParNew.DisplayFormat = m_reader.GetAttribute("FORMAT_CONTROL");
						}					
						if (m_reader.Name == "MODIFIER" )
						{
							// Flags are ORed together, so several MODIFIER elements combine. An
							// unknown HANDLING value cannot be unboxed and throws.
							pParNew.Status |= (TStatusType) htHandling[m_reader.GetAttribute("HANDLING")];
						}
						if (m_reader.Name == "MAX")
						{
							pParNew.Max = GetChildText();
						}
						if (m_reader.Name == "MIN")
						{
							pParNew.Min = GetChildText();
						}
						break;
					case XmlNodeType.EndElement:
						if (m_reader.Name	== "VAR_DEC" )
						{
							done = true;
						}
						break;
				}
			}	
			
			return pParNew;
		}
		/// <summary>
		/// Every LABEL under the ID, in any language, overwrites lbl.Data and is added to the
		/// current language table under the label's ID.
		/// </summary>
		protected void GetLabelFromXml(LabelInfo	lbl)
		{
			if(m_reader.IsEmptyElement)
				return;
			bool	done = false;
			while (!done)
			{
				m_reader.Read();
				switch(m_reader.NodeType)
				{
					case XmlNodeType.Element:
						if (m_reader.Name	== "LABEL")
						{
							lbl.Data = GetChildText();
							AddToResource(lbl.ID, lbl.Data);
						}
						break;
					case XmlNodeType.EndElement:
						if (m_reader.Name	== "ID" )
						{
							done = true;
						}
						break;
				}
			}
			return;
		}
		/// <summary>
		/// In the default language, the parameter's Label, Tooltip and EnumRange are filled and the
		/// texts are registered as resources. In any other language, only the label and enum texts
		/// go into that language's table, and the parameter itself is left unchanged.
		/// </summary>
		protected void GetLabelFromXml(ParInfo ptrParInfo)
		{
			if(ptrParInfo == null)
				return;
			if(m_reader.IsEmptyElement)
				return;
			bool	done = false;
			EnumRange er = new EnumRange();
			if(m_bDefaultLang)
			{
				while (!done)
				{
					m_reader.Read();
					XmlNodeType nType = m_reader.NodeType;
					switch(nType)
					{
						case XmlNodeType.Element:
							if (m_reader.Name	== "LABEL")
							{
								ptrParInfo.Label = GetChildText();
								AddToResource(ptrParInfo.NameID, ptrParInfo.Label);
							}
							if (m_reader.Name	== "ENUM")
							{
								GetEnumEntryFromXml(er, ptrParInfo.NameID);
							}
							if (m_reader.Name	== "TOOLTIP")
							{
								ptrParInfo.Tooltip = GetChildText();
								AddToResource(Util.GetToolTipStrID(ptrParInfo.NameID), ptrParInfo.Tooltip);
							}
							break;
						case XmlNodeType.EndElement:
							if(m_reader.Name == "ID")
							{
								// An empty EnumRange is not assigned, so a parameter without ENUM
								// entries keeps its previous range.
								if(er.Count > 0)
								{
									ptrParInfo.EnumRange = er;
								}
								done = true;
							}
							break;
					}
				}
				return;
			}
			while (!done)
			{
				m_reader.Read();
				switch(m_reader.NodeType)
				{
					case XmlNodeType.Element:
						if(m_reader.Name == "LABEL")
						{
							AddToResource(ptrParInfo.NameID, GetChildText());
						}
						if(m_reader.Name == "ENUM")
						{
							GetEnumEntryFromXml(er, ptrParInfo.NameID);
						}
						break;
					case XmlNodeType.EndElement:
						if (m_reader.Name == "ID" )
						{
							done = true;
						}
						break;
				}
			}
		}
		/// <summary>
		/// Reads one ENUM, where ID is the numeric value and OPTION an optional extra string. In
		/// the default language the value is added to er: as a tuple when OPTION or a tooltip is
		/// present, otherwise as a bare caption. For example, ID="2" OPTION="A" with LABEL Low adds
		/// (2, tuple("A", "Low", "")). Other languages only register caption and tooltip resources.
		/// </summary>
		protected void GetEnumEntryFromXml(EnumRange er, string parNameID)
		{
			// long.Parse throws on a missing or non-numeric ID.
			long lValue = long.Parse(m_reader.GetAttribute("ID"));
			string alm  ="";
			string strLabel="";
			string strTooltip="";
			if(m_reader.GetAttribute("OPTION") != null)
			{
				alm = m_reader.GetAttribute("OPTION");
			}
			bool done = false;
			// A self-closing ENUM has no label or tooltip, so in the default language it is added
			// with an empty caption.
			if(m_reader.IsEmptyElement)
			{
				if(m_bDefaultLang)
				{
					if(alm != "")
						er.AddValueCapPair(lValue, new EnumAlmCapHlpTuple(alm, strLabel, strTooltip));
					else
						er.AddValueCapPair(lValue, strLabel);
				}
				return;
			}
			if(m_bDefaultLang)
			{
				while(!done)
				{
					m_reader.Read();
					XmlNodeType nType = m_reader.NodeType;
					switch(nType)
					{
						case XmlNodeType.Element:
							if (m_reader.Name == "LABEL")
							{
								strLabel = GetChildText();
								AddToResource(Util.GetEnumCaptionStrID(parNameID, lValue), strLabel);
							}
							if(m_reader.Name == "TOOLTIP")
							{
								strTooltip = GetChildText();
								AddToResource(Util.GetEnumToolTipStrID(parNameID, lValue), strTooltip);
							}
							break;
						case XmlNodeType.EndElement:
							if(m_reader.Name == "ENUM")
							{
								if(strTooltip != ""|| alm !="")
								{
									er.AddValueCapPair(lValue, new EnumAlmCapHlpTuple(alm, strLabel, strTooltip));
								}
								else
								{
									er.AddValueCapPair(lValue, strLabel);
								}
								done = true;
							}
							break;
					}	
				}
				return;
			}
			while(!done)
			{
				m_reader.Read();
				switch(m_reader.NodeType)
				{
					case XmlNodeType.Element:
						if (m_reader.Name == "LABEL")
						{
							strLabel = GetChildText();
							AddToResource(Util.GetEnumCaptionStrID(parNameID, lValue), strLabel);
						}
						if(m_reader.Name == "TOOLTIP")
						{
							strTooltip = GetChildText();
							AddToResource(Util.GetEnumToolTipStrID(parNameID, lValue), strTooltip);
						}
						break;
					case XmlNodeType.EndElement:
						if(m_reader.Name == "ENUM")
						{
							done = true;
						}
						break;
				}	
			}
		}
		/// <summary>
		/// Hashtable.Add throws on a duplicate ID within one language, for example when the same
		/// parameter ID appears twice in one LANG block.
		/// </summary>
		private void AddToResource(string ID, string content)
		{
			if(htCurrentLanguage != null)
				htCurrentLanguage.Add(ID, content);
		}
		/// <summary>
		/// ReadElementString returns the element's text and leaves the reader on the node after its
		/// end tag. The callers' later Name checks in the same pass therefore see that next node.
		/// </summary>
		protected string GetChildText()
		{
			return m_reader.ReadElementString();
		}
		#endregion
		#region Data Get Functions
		/// <summary>
		/// Null until a LABELS block has been read.
		/// </summary>
		public Hashtable GetTranslationTable()
		{
			return htTranslations;
		}
		public ParList GetParList()
		{
			return aSdkParList; 
		}
		public ArrayList GetLabelList()
		{
			return aLabelList;
		}
		public PardisArea GetPardisListNext()
		{
			// Areas are handed out once each in file order; each Read resets the index to the start.
			if (pardisReturnIndex < aPardisList.Count)
			{
				PardisArea pRet = (PardisArea)aPardisList[pardisReturnIndex];
				pardisReturnIndex ++;
				return pRet;
			}
			// Returned once every area has been handed out.
			return null;
		}
#endregion
        // XML Validations
		public void ValidationCallback(object sender, ValidationEventArgs args)
		{
			if(args == null)
				return;
			if (args.Severity==XmlSeverityType.Warning)
			{
			}
			else if (args.Severity==XmlSeverityType.Error)
			{
			}
		}
	}// end of class
}
