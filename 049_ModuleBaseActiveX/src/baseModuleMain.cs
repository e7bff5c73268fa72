using System;
using System.Drawing;

using System.ComponentModel;
using System.Windows.Forms;
using BelneDor;
using SDKTYPELIBLib;

namespace ModuleBaseActiveX
{
	/// <summary>
	/// モジュール基本ユーザコントロールクラス
	/// </summary>
	public class baseModuleMain : System.Windows.Forms.UserControl, ISDKModule,ISDKObserverCallback
	{
		public ISDKManager m_SDKManager = null;

		public string m_moduleID;
		protected long m_lFunctionId;
		protected string m_bstrInitialization;
		private int userLevelRefHandle = 0;
		/// <summary>
		/// 他のモジュールが処理を行っていいかどうかの制御を行う。
		/// </summary>
		public clsUserRoleControl m_UserRole = new clsUserRoleControl();
		private ISDKDDObjectID objID = null;
		private ISDKObjectObserver objObserver = null;
		private ISDKObserver attrObserver = null;
		public int userLevel = 0;

		private System.ComponentModel.Container components = null;
		/// <summary>콘스트럭터</summary>
		public baseModuleMain()
		{
			// 이 호출은 Windows Form 디자인 다이나믹 라이브러리에 필요합니다.
			InitializeComponent();
		}

		/// <summary>리소스의 사용 정리</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer 에서 생성된 코드
		/// <summary>
		/// Designer 의 지원에 필요한 메소드입니다. 이 메소드의 내용을
		/// 코드 편집기를 사용하여 변경하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			// 
			// Font
			// 
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		}

		#endregion

		/// <summary>
		/// モジュールインターフェイスの関数
		/// </summary>
		public virtual void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager )
		{
			m_lFunctionId = lFunctionId;
			m_moduleID = moduleID;
			m_SDKManager = pSDKManager;
			m_bstrInitialization = bstrInitialization;

			// Must run after the assignments above, because InitGetUserLevel reads m_SDKManager.
			InitGetUserLevel();

		}

		/// <summary>
		/// disable all controls
		/// </summary>
		public virtual void Disconnect( )
		{
			m_SDKManager = null;
		}

		/// <summary>
		/// this method should return the unique module id of this module
		/// </summary>
		public virtual object GetModuleKey() 
		{
			return "dummmy";
		}

		/// <summary>
		/// should return binary data to be stored in OPC Explorer's view file
		/// </summary>
		public virtual object GetPersistentData() 
		{
			return "dummy";
		}

		/// <summary>
		/// disable all controls
		/// </summary>
		public virtual void LockGUI( ) 
		{
		}			 

		/// <summary>
		/// called on connection status change
		/// </summary>
		public virtual void OnConnectionStatusChange( string BusID, enumSDKConnectionState iStatus ) 
		{
		}

		/// <summary>
		/// can be used to print this module`s data
		/// </summary>
		public virtual bool OnFdtPrint(ref string xmlDocument)
		{
			return false;
		}

		/// <summary>
		/// on idle event
		/// </summary>
		public virtual bool OnIdle( int lCount ) 
		{
			return true;
		}

		/// <summary>
		/// called just after language ID has been changed
		/// </summary>
		public virtual void OnLanguageIDChange( string bstrNewLanguageID)
		{
		}

		/// <summary>
		/// Allows the module to check is it OK 
		/// </summary>
		public virtual enumSDKQueryDisconnectResult QueryDestroyModule( string moduleID)
		{
			return enumSDKQueryDisconnectResult.enumSDK_QD_RESULT_CAN_DISCONNECT;
		}

		/// <summary>
		/// can be used to check is it OK to quit module
		/// </summary>
		public virtual enumSDKQueryDisconnectResult QueryDisconnect()
		{
			// Drops the manager reference and always allows the disconnect.
			m_SDKManager = null;
			return enumSDKQueryDisconnectResult.enumSDK_QD_RESULT_CAN_DISCONNECT;
		}

		/// <summary>
		/// this function should procedd an passed data and should store all persistent data in the private container
		/// </summary>
		public virtual void SetPersistentData(object varData) 
		{
		}

		/// <summary>
		/// enable all controls
		/// </summary>
		public virtual void UnlockGUI( ) 
		{
		}


		/// <summary>
		/// 印刷
		/// </summary>
		public virtual bool OnPrint(ref object PrintData, int lType)
		{
			return false;
		}
		public void InitGetUserLevel()
		{

			// This ParInfo is built only to get the NameID of the host's user-level variable. The
			// status flags combine DEVICE and READONLY.
			ParInfo secLevelPID = new ParInfo("__DDC__FDTUserLevel",(BelneDor.TStatusType)((int)TStatusType.DEVICE|(int)TStatusType.READONLY),TVariableType.ENUM,TValueType.INTEGER);
			// m_SDKManager must already be set. Initialize assigns it before calling this method.
			objID = this.m_SDKManager.GetObjectID( enumSDKAccessType.enumSDK_ACCESS_WRITE, secLevelPID.NameID  );
			//Attach
			//得到对像指针
			if( objID == null )
				return;

			objObserver = this.m_SDKManager.GetObjectObserver(this.objID);

			attrObserver = objObserver.GetStdAttributeObserver(enumSDKStdAttributeObserver.enumSDK_ATTR_OBSERVER_VALUE);
			//得到Observer指针
			if (attrObserver != null)
			{
				// Update matches incoming callbacks against this handle. It stays 0 when no
				// observer is attached.
				userLevelRefHandle = objID.ID;

				//允许变量更新
				attrObserver.Enable(attrObserver.Attach( objID.ID, this )); 
			}

		}

		/// <summary>
		/// Only the user-level variable is handled here. Its value is parsed as an int, so a
		/// non-numeric value throws FormatException. The observer is then disabled and detached, so
		/// the level is read once and later changes on the host are not seen.
		/// </summary>
		public virtual void Update( int hObserver, object varNewValue )
		{
			//作为管理用户权限用的变量
			if(hObserver == userLevelRefHandle)
			{
				userLevel = int.Parse(varNewValue.ToString());
				
				//取消变量的更新
				this.attrObserver.Disable(hObserver);
				this.attrObserver.Detach(hObserver);
				this.attrObserver = null;
				objObserver = null;

				// Assigning through the UserLevel property raises userRoleChange. Because this
				// runs after the detach, handlers see the final level.
				m_UserRole.UserLevel = int.Parse(varNewValue.ToString());
			}
		}
		/// <summary>
		/// ボタンなどのチェック
		/// </summary>
		public virtual void CheckButton()
		{
			m_UserRole.checkObserverRole(userLevel);//チェック
		}

	}
}
