using System;
using SDKTYPELIBLib;
using System.Windows.Forms;
using System.Collections;

namespace BelneDor
{
	/// <summary>
	/// Parameter list kept in sync with the device through SDK observers.
	/// </summary>
	public class SdkActXParList : ParList,ISDKObserverCallback
	{
        #region Protected Members and Constructors

        protected System.Collections.ArrayList m_AttachedListener;

        /// <summary>
		/// Handler for asynchronous calls for writing parameters in 
        /// AsyncCallback method.
		/// </summary>
        protected AsyncStatus m_SDKAsyncStatus;

        protected SDKTYPELIBLib.ISDKManager m_SDKManager;

        protected SDKTYPELIBLib.enumSDKAccessType m_dataSetSrc;

        protected System.Collections.ArrayList arrObjObservers;

        protected System.Collections.ArrayList arrAttrObservers;

        protected System.Collections.ArrayList arrSdkAttributes;

        /// <summary>
        /// Inidcates whether or not the Data set has been initialized
        /// </summary>
        protected	bool m_bDSInitialized;
		
		/// <summary>
        /// A default constructor that initializes member properties.
		/// </summary>
		public SdkActXParList()
		{
			m_SDKAsyncStatus = new AsyncStatus();
			m_bDSInitialized = false;
            m_AttachedListener = new System.Collections.ArrayList();
            m_dataSetSrc = enumSDKAccessType.ID_SDKACCESS_IGW;
       }

        /// <summary>
        /// SDK Manager object is used to call SDK APIs for establishing 
        /// communication with IGW and obtaining device descriptions
        /// and parameter datas.
        /// </summary>
        /// <param name="argSDKManager"></param>
        public SdkActXParList(ISDKManager argSDKManager)
            :this()
        {
            this.m_SDKManager = argSDKManager;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~SdkActXParList()
        {
            // The finalizer runs Dispose, which reaches into COM observers and other managed
            // objects that may already be finalized.
            this.Dispose();
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            if (this.arrAttrObservers != null)
            {
                for (int i = 0; i < this.arrAttrObservers.Count; i++)
                {
                    this.DisableHandles(i);
                }

                // The object observers are only cleared here, never detached individually.
                this.arrObjObservers.Clear();

                this.arrSdkAttributes = null;
                this.arrAttrObservers = null;
                this.arrObjObservers = null;
            }
            
            this.m_SDKManager = null;
            
            if (this.m_AttachedListener != null)
            {
                this.m_AttachedListener.Clear();
                this.m_AttachedListener = null;
            }
        }

        protected void DisableHandles(int parIndex)
        {
            ArrayList ObsList = (ArrayList)this.arrAttrObservers[parIndex];
            ArrayList ObsAttrList = (ArrayList)this.arrSdkAttributes[parIndex];
            for (int j = 0; j < ObsList.Count; j++)
            {
                int nAttrID = System.Convert.ToInt32(ObsAttrList[j].ToString());
                // A negative id marks a slot that UpdateObserverStatus has already detached; it is
                // skipped to avoid disabling it twice.
                if (nAttrID >= 0)
                {
                    enumSDKStdAttributeObserver attrID = (enumSDKStdAttributeObserver)nAttrID;
                    if (ObsList[j] != null)
                    {
                        // The handle is rebuilt from the same index triple used in StartObserve,
                        // so it matches the one passed to Attach.
                        int hObserver = this.GetHandle(parIndex, j, attrID);
                        ISDKObserver sdkObserver = (ISDKObserver)ObsList[j];
                        sdkObserver.Disable(hObserver);
                        sdkObserver.Detach(hObserver);
                        ObsList[j] = null;
                    }
                }
            }
            // Both lists are cleared together so attribute ids and observers stay paired by
            // position.
            ObsAttrList.Clear();
            ObsList.Clear();
        }

        /// <summary>
        /// A public property to expose the SDK manager member variable.
        /// </summary>
        public ISDKManager SDKManager
        {
            get { return this.m_SDKManager; }
            set { this.m_SDKManager = value; }
        }
		
		/// <summary>
        /// Parameter displayer can subscribe the SDKActXParList
		/// and its own dymamic menu to receive notification.
		/// </summary>
		/// <param name="listener"></param>
		public void AttachListener(IActXDisplayParameter listener)
		{
			this.m_AttachedListener.Add(listener);
			// A listener attached after initialization gets the current state replayed at once;
			// one attached earlier waits for callbacks.
			if (this.m_bDSInitialized == true)
			{
				foreach(ParInfo pInfo in this.m_paramList)
				{
                    this.NotifyDisplay(listener, pInfo, (int)enumSDKStdAttributeObserver.ID_STD_ATTRIB_IDENTIFICATION);
                    this.NotifyDisplay(listener, pInfo, (int)enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALIDITY);
                    this.NotifyDisplay(listener, pInfo, (int)enumSDKStdAttributeObserver.ID_STD_ATTRIB_SCALING);
                    this.NotifyDisplay(listener, pInfo, (int)enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE);
                    // Download is only sent for parameters with a valid variable type.
                    if (pInfo.VariableType != TVariableType.VARIABLETYPE_INVALID)
                    {
                        this.NotifyDisplay(listener, pInfo, (int)enumSDKStdAttributeObserver.ID_STD_ATTRIB_DOWNLOAD);
                    }
				}
			}
		}

        /// <summary>
        /// Function will call SDK Manager method to create SDK observer.  
        /// The observer will be attached and started.  If obsIndex is -1,
        /// the observer is added to the end of the list, otherwise it
        /// replaces the observer at obsIndex.
        /// </summary>
        /// <param name="parIndex">index of the parameter list</param>
        /// <param name="obsIndex">index of the parameter's actxobject helper </param>
        /// <param name="attr">SDK attribute</param>
        protected void StartObserve(int parIndex, int obsIndex, enumSDKStdAttributeObserver attr)
        {
            if (this.arrObjObservers == null)
            {
                return;
            }
            if ((parIndex < 0) || (parIndex >= this.arrObjObservers.Count))
            {
                return;
            }

            ISDKObjectObserver objObserver = (ISDKObjectObserver)this.arrObjObservers[parIndex];
            ISDKObserver attrObserver = null;
            try
            {
                attrObserver = objObserver.GetStdAttributeObserver(attr);
                // Appending keeps arrAttrObservers and arrSdkAttributes in step at the same
                // position; the new position becomes the observer index encoded in the handle.
                if (obsIndex == -1)
                {
                    ((ArrayList)this.arrAttrObservers[parIndex]).Add(attrObserver);
                    obsIndex = ((ArrayList)this.arrAttrObservers[parIndex]).Count - 1;
                    ((ArrayList)this.arrSdkAttributes[parIndex]).Add((int)attr);
                }
                else
                {
                    ((ArrayList)this.arrAttrObservers[parIndex])[obsIndex] = attrObserver;
                    ((ArrayList)this.arrSdkAttributes[parIndex])[obsIndex] = (int)attr;
                }
            }
            catch(Exception ex)
            {
                // A failure to get the observer is swallowed; nothing is stored and, since
                // attrObserver stays null, nothing is attached.
                string s = ex.Message;
            }
            if (attrObserver != null)
            {
                int hObserver = this.GetHandle(parIndex, obsIndex, attr);
                // Attach is given the handle that encodes this parameter, slot and attribute; the
                // SDK passes it back in Update, which is how callbacks are routed.
                attrObserver.Enable(attrObserver.Attach(hObserver, this));
            }
        }

        /// <summary>
		/// Create the combined attribute handle using the parameter index, 
        /// parameter's attribute observer index and attribute id
		/// </summary>
		/// <param name="parIndex">parameter index in the parameter list</param>
        /// <param name="obsIndex">index of the attribute observer in 
        /// the parameter observer array list</param>
        /// <param name="attrID">attribute id</param>
        /// <returns>combined integer handle</returns>
        protected int GetHandle(int parIndex, int obsIndex, enumSDKStdAttributeObserver attrID)
		{
			int result = 0;
            // Handle layout: bits 16 and up hold the parameter index, bits 8-15 the observer
            // index, bits 0-7 the attribute id. Example: parIndex 3, obsIndex 2, attribute 5 gives
            // 0x30205 (197125). Observer index and attribute id must stay below 256 or they spill
            // into the next field.
            result = parIndex << 16;
            result += obsIndex << 8;
            result += (int)attrID;
			return result;
		}

		/// <summary>
        /// Extract the parameter index from the combined attribute handle
		/// </summary>
		/// <param name="handle">combined attribute handle</param>
		/// <returns>parameter index in the parameter list</returns>
        protected int GetParIndexFromHandle(int handle)
        {
            int result = 0;
            // Clearing the low 16 bits and shifting right by 16 recovers the parameter index.
            // Example: 0x30205 minus 0x0205 is 0x30000, which shifted gives 3.
            int tmp = handle & 0xffff;
            result = handle - tmp;
            result >>= 16;
            return result;
        }

        /// <summary>
        /// Extract the attribute observer index from the combined attribute handle
        /// </summary>
        /// <param name="handle">combined attribute handle</param>
        /// <returns>index in the object observer array list</returns>
        protected int GetObsIndexFromHandle(int handle)
        {
            int result = 0;
            // Only bits 8-15 are kept, so an observer index of 256 or more cannot be recovered
            // from the handle.
            result = handle & 0xff00;
            result >>= 8;
            return result;
        }

        /// <summary>
        /// Extract the attribute id from the combined attribute handle
        /// </summary>
        /// <param name="handle">combined attribute handle</param>
        /// <returns>std attribute id</returns>
        protected int GetAttrIdFromHandle(int handle)
        {
            int result = 0;
            // The low byte is the attribute id, so the enumSDKStdAttributeObserver values used as
            // handles must fit in 0-255.
            result = handle & 0xff;
            return result;
        }

        /// <summary>
		/// Function will subscribe the DD to get the parameter list
		/// </summary>
		/// <param name="src">IGW or Field</param>
		public void InitParamSet(enumSDKAccessType src)
		{
            this.m_dataSetSrc = src;
            
            // The three lists are indexed by parameter position and must have the same length as
            // m_paramList; a slot holds null when the parameter could not be resolved.
            this.arrObjObservers = new ArrayList(this.m_paramList.Count);
            this.arrAttrObservers = new ArrayList(this.m_paramList.Count);
            this.arrSdkAttributes = new ArrayList(this.m_paramList.Count);
            for(int i = 0; i < m_paramList.Count; i ++)
            {
                this.arrObjObservers.Insert(i, null);
                this.arrAttrObservers.Insert(i, new ArrayList());
                this.arrSdkAttributes.Insert(i, new ArrayList());
                this.ActivateParameterAtIndex(i);
            }
            // Set after all parameters are activated so that AttachListener only replays state
            // once the observers exist.
            this.m_bDSInitialized = true;
		}
		
		/// <summary>
        /// Activate the parameter identified by the given index.
        /// An observer for object collection is subscribed
		/// </summary>
        /// <param name="index">index of the parameter</param>
        protected void ActivateParameterAtIndex(int index)
        {
			ParInfo pInfo;
            ISDKDDObjectID objID;

            string name = "";

			pInfo = (ParInfo)this.m_paramList[index];
            // Only the part before the first dot is used to look up the SDK object. A dot at
            // position 0 is not treated as a separator, and the whole NameID is used.
            if (pInfo.NameID.IndexOf(".")  > 0)
            {
                int i_dot = pInfo.NameID.IndexOf(".");
                name = pInfo.NameID.Substring(0, i_dot); 
            }
            else
            {
                name = pInfo.NameID;
            }
            objID = this.m_SDKManager.GetObjectID(this.m_dataSetSrc, name);
            // An unresolved name leaves the object observer slot null and its observer lists
            // empty, so no callbacks will come for this index.
            if (objID == null)
            {
                return;
            }

            pInfo.ParID = objID.ID;

            this.arrObjObservers[index] = m_SDKManager.GetObjectObserver(objID);
            // Arrays and collections are checked before the readable flag, so they get only their
            // structure observers, never value observers.
            if (pInfo is DDArray)
            {
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_ELEMDESC);
            }
            else if (pInfo is DDCollection)
            {
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEMBERS);
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEMBEXTENSION);
            }
            else if ((pInfo.Status & TStatusType.PS_READABLE) != 0)
            {
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_IDENTIFICATION);
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE);
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_SCALING);
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALIDITY);
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_GUIPROPS);
                StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEASTYP);

                if (pInfo.VariableType == TVariableType.VARIABLETYPE_BITENUMERATION ||
                    pInfo.VariableType == TVariableType.VARIABLETYPE_ENUMERATION)
                {
                    StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_RANGEINFO);
                }
            }
            else
            {
                // A parameter that is write-only still gets its measurement type observed, so its
                // status and state flags are kept up to date.
                if ((pInfo.Status & TStatusType.PS_WRITEABLE) != 0)
                {
                    StartObserve(index, -1, enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEASTYP);
                }
            }
		}

        /// <summary>
		/// Deactivate the parameter at the given index
        /// all observers attached to this parameter will be deactivated 
        /// and deleted from the list.
		/// </summary>
        /// <param name="index">index of the parameter</param>
        protected void DeactiveateParameterAtIndex(int index)
        {
            this.DisableHandles(index);
        }

        /// <summary>
		/// Notify the IActXDisplayParameter of the updated
        /// id, scaling, meastype, value and guiprops
		/// </summary>
		/// <param name="hObserver">observer to get value</param>
        /// <param name="varNewValue">value of the observer</param>
        protected void UpdateParameter(int hObserver, object varNewValue)
        {
            int nParIndex = GetParIndexFromHandle(hObserver);
            int nAttrID = GetAttrIdFromHandle(hObserver);
            ParInfo pInfo = (ParInfo)this.m_paramList[nParIndex];
            enumSDKStdAttributeObserver attrID = (enumSDKStdAttributeObserver)nAttrID;
            string newString;
            int pos1, pos2;
            bool bNotify = true;

            // A null value is dropped and no display is notified.
            if (varNewValue == null)
            {
                return;
            }

            switch (attrID)
            {
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE:
                    pInfo.Value = varNewValue;
                    // A new value from the device clears the write-pending flag, marking an
                    // earlier write as reflected.
                    pInfo.Status &= (TStatusType)(~TStatusType.PS_WRITEPENDING);
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_SCALING:
                    pInfo.Unit = varNewValue.ToString();
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALIDITY:
                    int iValidity = Convert.ToInt32(varNewValue);
                    // Any nonzero validity counts as valid.
                    if (iValidity == 0)
                    {
                        pInfo.Validity = false;
                    }
                    else
                    {
                        pInfo.Validity = true;
                    }
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_RANGEINFO:
                    ArrayList arrEnumValues = new ArrayList();
                    // Each entry must look like "number:text". If one entry has no colon, the
                    // whole update is ignored and the old enum validity is kept. Example: "3:Open"
                    // gives 3.
                    if (((System.Array)varNewValue).Rank == 1)
                    {
                        bool bValidEnumValid = true;
                        for(int i = 0; i<((System.Array)varNewValue).Length;i++)
                        {
                            newString = ((System.Array)varNewValue).GetValue(i).ToString();
                            pos1 = newString.IndexOf(":");
                            if (pos1 < 0)
                            {
                                bValidEnumValid = false;
                                break;
                            }
                            newString = newString.Substring(0, pos1);
                            long enumValue = Convert.ToInt64(newString);
                            arrEnumValues.Add(enumValue);
                        } 
                        if (bValidEnumValid)
                        {
                            pInfo.SyncEnumValidity(arrEnumValues);
                        }
                    }
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_IDENTIFICATION:
                    // Only an empty label is filled, so a label that was set before is not
                    // overwritten by the device.
                    if (pInfo.Label == "")
                    {
                        pInfo.Label = varNewValue.ToString();
                    }
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_GUIPROPS:
                    char[] aFormatChar = { 'g', 'G', 'f', 'F', 'n', 'N', 'e', 'E' };
                    string guiFormatChar = "";
                    string guiPrecisionChar = "";
                    newString = varNewValue.ToString();
                    pos1 = newString.IndexOf(".");
                    pos2 = newString.IndexOfAny(aFormatChar, 0);
                    // The format string must have a dot followed later by a format letter.
                    // Example: "%.2f" gives ":0.00", "%.0f" gives ":0", "%.3e" gives ":e3". Other
                    // strings leave DisplayFormat unchanged.
                    if ((pos1 >= 0) && (pos2 > pos1))
                    {
                        guiPrecisionChar = newString.Substring(pos1 + 1, pos2 - pos1 - 1);
                        guiFormatChar = newString.Substring(pos2, 1);
                        if (guiFormatChar == "f")
                        {
                            // int.Parse throws if the text between the dot and the 'f' is not a
                            // number.
                            int precision = int.Parse(guiPrecisionChar);
                            if (precision == 0)
                            {
                                pInfo.DisplayFormat = ":0";
                            }
                            else
                            {
                                pInfo.DisplayFormat = ":0.";
                                for (int i = 0; i < precision; i++)
                                {
                                    pInfo.DisplayFormat += "0";
                                }
                            }
                        }
                        else
                        {
                            pInfo.DisplayFormat = ":" + guiFormatChar + guiPrecisionChar;
                        }
                    }
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEASTYP:
                    int iMeastyp = (int)varNewValue;
                    TStatusType oldStatus = pInfo.Status;
                    // The tuning-error and quality bits are cleared first so the measurement type
                    // fully decides them; other status bits are kept.
                    oldStatus &= (~TStatusType.PS_TUNINGERRORMASK & ~TStatusType.PS_QUALITYMASK);
                    switch (iMeastyp)
                    {
                        case 0:
                            oldStatus |= TStatusType.PS_UNINITIALIZED;
                            break;
                        case 1:
                        // Measurement types 1 and 8 both map to a write error.
                        case 8:
                            oldStatus |= TStatusType.PS_WRITEERROR;
                            break;
                        case 2:
                            oldStatus |= TStatusType.PS_TRANSIENT;
                            break;
                        default:
                            break;
                    }
                    // State is only set for values that TParamStateType defines.
                    if (Enum.IsDefined(typeof(TParamStateType), iMeastyp))
                    {
                        pInfo.State = (TParamStateType)iMeastyp;
                    }
                    // Displays are only notified when the status bits actually change.
                    if (oldStatus != pInfo.Status)
                    {
                        pInfo.Status = oldStatus;
                    }
                    else
                    {
                        bNotify = false;
                    }
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_ELEMDESC:
                    if (pInfo is DDArray)
                    {
                        DDArray thisDDArray = (DDArray)pInfo;
                        // The item table is rebuilt from scratch. Hashtable.Add throws if a key
                        // repeats.
                        thisDDArray.m_htArrayItems.Clear();
                        int iRank = ((System.Array)varNewValue).Rank;
                        if (iRank == 2)
                        {
                            int nDim1 = ((System.Array)varNewValue).GetLength(0);
                            int nDim2 = ((System.Array)varNewValue).GetLength(1);
                            for (int i = 0; i < nDim1; i++)
                            {
                                // Rows with fewer than two columns are skipped. Column 0 is the
                                // key and column 1 is the description.
                                if (nDim2 >= 2)
                                {
                                    int iKey = Convert.ToInt32(((System.Array)varNewValue).GetValue(i, 0).ToString());
                                    string strDesc = ((System.Array)varNewValue).GetValue(i, 1).ToString();
                                    thisDDArray.m_htArrayItems.Add(iKey, strDesc);
                                }
                            }
                        }
                    }
                    break;
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEMBEXTENSION:
                    if (pInfo is DDCollection)
                    {
                        DDCollection thisDdCollection = (DDCollection)pInfo;
                        thisDdCollection.m_htCollectionItems.Clear();
                        int iRank = ((System.Array)varNewValue).Rank;
                        if (iRank == 2)
                        {
                            int nDim1 = ((System.Array)varNewValue).GetLength(0);
                            int nDim2 = ((System.Array)varNewValue).GetLength(1);
                            for (int i = 0; i < nDim1; i++)
                            {
                                if (nDim2 >= 2)
                                {
                                    string strKey = ((System.Array)varNewValue).GetValue(i, 0).ToString();
                                    string strValue = ((System.Array)varNewValue).GetValue(i, 1).ToString();
                                    thisDdCollection.m_htCollectionItems.Add(strKey, strValue);
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            if (bNotify == true)
            {
                this.NotifyDisplay(pInfo, attrID);
            }
        }

        /// <summary>
        /// Send out notification to the attached listeners
        /// </summary>
        /// <param name="pInfo"></param>
        /// <param name="observeItem"></param>
        protected void NotifyDisplay(ParInfo pInfo, enumSDKStdAttributeObserver observeItem)
        {
            foreach (IActXDisplayParameter listener in m_AttachedListener)
            {
                this.NotifyDisplay(listener, pInfo, (int)observeItem);
            }
        }

        /// <summary>
        /// Send out notification to the IActXDisplayParameter listener
        /// </summary>
        /// <param name="listener">IActXDisplayParameter object to receive notification</param>
        /// <param name="pInfo">ParInfo object to be notified</param>
        /// <param name="attrMask">enumSDKStdAttributeObserver OR value</param>
        protected void NotifyDisplay(IActXDisplayParameter listener, ParInfo pInfo, int attrMask)
        {
            if (listener != null)
            {
                listener.UpdateParamDisplay(pInfo.NameID, pInfo, attrMask);
            }
        }

        protected void UpdateObserverStatus(int hObserver, bool status)
        {
            int nParIndex = GetParIndexFromHandle(hObserver);
            int nAttrIndex = GetObsIndexFromHandle(hObserver);
            if ((nAttrIndex < 0) || (nAttrIndex >= ((ArrayList)this.arrAttrObservers[nParIndex]).Count))
            {
                return;
            }
            SDKTYPELIBLib.ISDKObserver sdkObserver = (SDKTYPELIBLib.ISDKObserver)((ArrayList)this.arrAttrObservers[nParIndex])[nAttrIndex];

            if (!status && sdkObserver != null)
            {
                sdkObserver.Disable(hObserver);
                sdkObserver.Detach(hObserver);
                ((ArrayList)this.arrAttrObservers[nParIndex])[nAttrIndex] = null;
                ((ArrayList)this.arrSdkAttributes[nParIndex])[nAttrIndex] = -1;
            }
        }

        #endregion
        #region ISDKObserverCallback Members

        /// <summary>
        /// Implement SDK ISDKObserverCallback method
        /// </summary>
        /// <param name="hObserver">integer handle to observer</param>
        /// <param name="varNewValue">value of the observer</param>
        void ISDKObserverCallback.Update(int hObserver, object varNewValue)
        {
            // Callbacks can arrive after Dispose has nulled the observer lists or for a handle
            // from another list size; out-of-range indexes are dropped before any list lookup.
            int nParIndex = GetParIndexFromHandle(hObserver);
            if ((nParIndex < 0) || (nParIndex >= arrObjObservers.Count))
            {
                return;
            }
            UpdateParameter(hObserver, varNewValue);

            int nAttrID = GetAttrIdFromHandle(hObserver);
            switch ((enumSDKStdAttributeObserver)nAttrID)
            {
                // Identification and GUI properties are applied once: after the first value
                // arrives, the observer is detached and its slot cleared, so later changes to
                // these attributes are not seen.
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_GUIPROPS:
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_IDENTIFICATION:
                    // Runs after UpdateParameter so the value that triggered the callback is still
                    // applied and sent to the displays before the observer goes away.
                    this.UpdateObserverStatus(hObserver, false);
                    break;
                default:
                    break;
            }
        }

        #endregion

		
		/// <summary>
        /// Initiate read on the parameter's given attribute.
        /// </summary>
        /// <param name="nameID">name id of the parameter</param>
        /// <param name="attrId">std attribute ID</param>
        public void ReadParamAttrByID(string nameID, enumSDKStdAttributeObserver attrId)
        {
            int nIndex = this.GetIndexByID(nameID);
            this.ReadParamAttrByIndex(nIndex, attrId);
        }

        /// <summary>
		/// Initiate read on the parameter's given attribute.
        /// </summary>
        /// <param name="nIndex">index of the parameter in the parameter list</param>
        /// <param name="attrId">std attribute ID</param>
        public void ReadParamAttrByIndex(int nIndex, enumSDKStdAttributeObserver attrId)
        {
            if (nIndex < 0 || nIndex >= m_paramList.Count)
            {
                return;
            }

            switch (attrId)
            {
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE:
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_SCALING:
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALIDITY:
                case enumSDKStdAttributeObserver.ID_STD_ATTRIB_DOWNLOAD:
                    return;
                default:
                    break;
            }

            // Slot 0 is overwritten, replacing whichever observer was first registered for this
            // parameter; the four attributes above are ignored, so they never reach this
            // replacement.
            StartObserve(nIndex, 0, attrId);
        }

        /// <summary>
		/// Function will call SDK Menu Processing APIs with the 
		/// given dynamic menu ID and parameter name ID to carry out writing.
		/// </summary>
		/// <param name="menuId"> parameter's parent menu ID</param>
		/// <param name="nameId"> parameter's own ID</param>
		/// <param name="newValue"> new value to be written to the parameter</param>
		/// <returns>true if the parameter is successfully written, false otherwise.</returns>
		public bool WriteParamByID(string menuId, string nameId, object newValue)
		{
            ISDKDDObjectID sdkMenuId = null;
			ISDKDDObjectID sdkParamId = null;
            ParInfo pInfo = null;
			// Returns false before any menu call when there is no manager or no value.
			if (this.m_SDKManager == null || newValue == null)
			{
				return false;
			}
			try
			{
                pInfo = GetItemByID(nameId);
                // If the name is unknown or the conversion fails, the exception becomes a false
                // result.
                newValue = pInfo.ConvertToLocalType(newValue);
			}
			catch
			{
				newValue = null;
			}
			if (newValue == null)
			{
                return false;
			}
            sdkMenuId = m_SDKManager.GetObjectID(enumSDKAccessType.ID_SDKACCESS_IGW, menuId);
            sdkParamId = m_SDKManager.GetObjectID(enumSDKAccessType.ID_SDKACCESS_IGW, nameId);
            // Both the menu and the parameter must resolve on the gateway; the data-set source
            // chosen in InitParamSet is not used here.
            if (sdkMenuId != null && sdkParamId != null)
            {
                // The menu steps run in order: start, enter, execute with the value, exit object,
                // exit menu. Success means the calls returned, not that the device took the value.
                m_SDKManager.DDProcessing.StartMenu(sdkMenuId, null);
                m_SDKManager.DDProcessing.EnterMenuObject(sdkMenuId, sdkParamId, null);
                m_SDKManager.DDProcessing.ExecuteMenuObject(sdkMenuId, sdkParamId, newValue, null);
                m_SDKManager.DDProcessing.ExitMenuObject(sdkMenuId, sdkParamId, null);
                m_SDKManager.DDProcessing.ExitMenu(sdkMenuId, null);

                return true;
            }
            return false;
		}

        /// <summary>
		/// Function to attach the user's asynchronous call back to the best practice class.
		/// </summary>
		/// <param name="callBack"> callback function</param>
        public void AttachAsyncResHandler(AsyncResultHandler callBack)
        {
            this.m_SDKAsyncStatus.asyncResult += callBack;
        }
	}
}
