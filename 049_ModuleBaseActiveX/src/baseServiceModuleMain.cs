using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BelneDor;
using SDKTYPELIBLib;
using DTMServiceSecurity = ServicePasswordControl.ServiceSecurity;

namespace ModuleBaseActiveX
{
	/// <summary>
	/// モジュール基本ユーザコントロールクラス
	/// </summary>
	public class baseServiceModuleMain : System.Windows.Forms.UserControl, ISDKModule,ISDKObserverCallback
	{
		protected ISDKManager m_SDKManager = null;
		protected long m_lFunctionId;
		protected string m_moduleID;
		protected string m_bstrInitialization;
		private int userLevelRefHandle = 0;
		public int userLevel = 0;
		private ISDKDDObjectID objID = null;
		private ISDKObjectObserver objObserver = null;
		private ISDKObserver attrObserver = null;
		/// <summary>
		/// 他のモジュール（例えばTransmitterView)が処理を行っていいかどうかの制御を行う。
		/// </summary>
		public clsUserRoleControl m_UserRole = new clsUserRoleControl();
		protected EJXHartCmm m_comModule = null;
		protected ISDKModule m_comModuleSDK = null;
		/// <summary>
		/// 内蔵するコンポーネントのメモリ管理用 each components
		/// ここにdllの内部の外に知る必要のないコンポーネントを放り込んでおく
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// プライベートパスワードダイアログが無効化されていたらこれを呼ぶように
		/// </summary>
		public delegate void PrivateDlgDisabledDelegate();
		/// <summary>
		/// パスワードが通過したかどうか（ユーザが純粋にキャンセルを押した以外はenableでは？）
		/// 表示が終わった時点で前処理に戻りたいときにこれを使う。
		/// </summary>
		public delegate void ValidateUserCompleteDelegate(bool bResult);


		/// <summary>
		/// 基本コントロールコンストラクタ
		/// </summary>
		public baseServiceModuleMain()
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
		/// プライベートダイアログが非活性状態のときこれを呼ぶ。
		/// 適切な文言を表示
		/// </summary>
		private void OnPrivateDlgDisabled()
		{
			//空のLabelを作成し、テキストを書いて前面に配置する
			Label msg = new Label();			
			msg.Name = "lbl_msgPrivateDlgDisabled";
			msg.Font = new Font("Verdana", 10F, FontStyle.Bold);
			msg.Location = new Point(10, 10);
			msg.Size = new Size(450,60);
			this.Controls.Add(msg);
				
			msg.Text = DTMResourcePool.GetString("IDM_MSG_PRIVATE_DLG_DISABLED");
			msg.BringToFront();
		}
		/// <summary>
		/// ユーザ認可処理、合格時と不合格時の大別をコールバック
		/// </summary>
		protected bool ValidateUser(ValidateUserCompleteDelegate normalCB, PrivateDlgDisabledDelegate errorCB)
		{
			// Assumes the manager also implements ISDKUserInteraction. When private dialogs are
			// disabled, the notice label is shown, errorCB runs, and normalCB is never called.
			ISDKUserInteraction pSDKUI = (ISDKUserInteraction)m_SDKManager;
			//プライベートダイアログが
			if(!pSDKUI.PrivateDialogEnabled())
			{
				this.OnPrivateDlgDisabled();
				if(errorCB != null)
					errorCB();					
				return false;
			}

			bool bResult = ValidateUser();
			if(normalCB != null)
				normalCB(bResult);

			return bResult;
		}

		/// <summary>
		/// ユーザ処理
		/// 合格はTrue
		/// 不合格はFalseを返却するファンクション
		/// </summary>
		private bool ValidateUser()
		{

			#region パスワードの確認


			string strRet = "";
			DTMServiceSecurity servicePW = new DTMServiceSecurity();
			// The key is read once, before the loop, and every attempt is compared with it.
			string strServicePW = servicePW.GetKey().ToString();

			baseServicePassword DialogPW;

			DialogResult result;
			/// パスワードが合わない時にも再入力できるループ
			while(true)
			{
				// A new dialog is created and disposed on each pass. The password is read before
				// Dispose, so it is still available after the dialog is released.
				DialogPW = new baseServicePassword();
				result = DialogPW.ShowDialog(this);
				strRet = DialogPW.GetPassword();
				DialogPW.Dispose();

				// Any result other than OK ends the loop and returns false. A wrong password shows
				// a message and asks again, with no limit on attempts.
				if(result != DialogResult.OK)
				{
					break;
				}

				else
				{
					if(strRet == strServicePW)
					{
						return true;
					}
					else
					{
						MessageBox.Show(this,DTMResourcePool.GetString("IDM_SERVICE_PASSWORD_MSG"),DTMResourcePool.GetString("IDM_SERVICE_PASSWORD_CAPTION"),MessageBoxButtons.OK);
						continue;
					}
				}
			}

			#endregion
			return false;
		}

		/// <summary>
		/// モジュールインターフェイスの関数
		/// </summary>
		public virtual void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager )
		{
			m_lFunctionId = lFunctionId;
			m_moduleID = moduleID;
			m_SDKManager = pSDKManager;
			m_bstrInitialization = bstrInitialization;

			InitGetUserLevel();
		}

		/// <summary>
		/// disable all controls
		/// </summary>
		public virtual void Disconnect( )
		{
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
			// Only the connected state is forwarded to the embedded module.
			if(iStatus == enumSDKConnectionState.enumSDK_CONNECTED)
				if(m_comModuleSDK != null)
					m_comModuleSDK.OnConnectionStatusChange(BusID,iStatus);
		}

		/// <summary>
		/// can be used to print this module`s data
		/// </summary>
		public virtual bool OnFdtPrint( ref string xmlDocument )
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
		public virtual enumSDKQueryDisconnectResult QueryDisconnect( )
		{
			// The embedded module is asked first, while its reference is still valid. Its answer
			// is ignored, and this module always allows the disconnect.
			if(m_comModuleSDK != null)
				m_comModuleSDK.QueryDisconnect();

			//リソース解放
			m_comModuleSDK = null;
			m_comModule = null;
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

		/// <summary>
		/// Unlike baseModuleMain, this uses SetUserLevel, so no userRoleChange event is raised.
		/// Initialize2 is called only once the level is known.
		/// </summary>
		void ISDKObserverCallback.Update( int hObserver, object varNewValue )
		{
			//作为管理用户权限用的变量
			if(hObserver == userLevelRefHandle)
			{
				userLevel = int.Parse(varNewValue.ToString());
				m_UserRole.SetUserLevel = int.Parse(varNewValue.ToString());
				//取消变量的更新
				this.attrObserver.Disable(hObserver);
				this.attrObserver.Detach(hObserver);
				this.attrObserver = null;
				objObserver = null;
				// Subclasses put setup that depends on the user level here; it runs after the
				// observer is detached.
				Initialize2();
			}
		}

		/// <summary>
		/// 4086S
		/// </summary>
		public virtual void Initialize2()
		{
		}

		/// <summary>
		/// ボタンなどのチェック
		/// </summary>
		public virtual bool CheckButton()
		{
			// Returns false for Observer (0) and for InitRole (5). Level 5 is also the value
			// before any level has arrived, so the module stays blocked until the host reports a
			// level. The message is shown only when private dialogs are enabled.
			if(m_UserRole.checkObserverRole(userLevel))
			{
				ISDKUserInteraction pSDKUI = (ISDKUserInteraction)m_SDKManager;

				if(pSDKUI.PrivateDialogEnabled())
					MessageBox.Show("Service module is not available for current user level");

				return false;
			}
			else
				return true;
		}

		public void InitGetUserLevel()
		{

			ParInfo secLevelPID = new ParInfo("__DDC__FDTUserLevel",(BelneDor.TStatusType)((int)TStatusType.DEVICE|(int)TStatusType.READONLY),TVariableType.ENUM,TValueType.INTEGER);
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
				userLevelRefHandle = objID.ID;

				//允许变量更新
				attrObserver.Enable(attrObserver.Attach( objID.ID, this )); 
			}

		}
	}

	#region ユーザードメインとフォールアウトの管理
	/// <summary>
	/// モジュールがviewに対して送り出すユーザードメイン制御のクラスです。    
	/// </summary>
	public class clsUserRoleControl
	{
		/// <summary>
		/// ユーザレベルを表します。
		/// </summary>
		private int _userLevel;

		/// <summary>
		/// ユーザ定義ロールを表します。
		/// </summary>
		private enum Role
		{
			/// <summary>
			/// 装置の内容を表示するロールです。
			/// <para>※PROLINKでは“SP”、他モジュールでは“MPD”</para>
			/// </summary>
			Observer = 0,
			/// <summary>
			/// 書き込みを除き装置を操作できるロールです。
			/// <para>※PROLINKでは“MPD”以外</para>
			/// </summary>
			Operator = 1,
			/// <summary>
			/// 書き込みを含めて装置を操作できるロールです。
			/// <para>※PROLINKでは“MPD”以外</para>
			/// </summary>
			Maintenance  = 2,
			/// <summary>
			/// 装置へのプロジェクトの書き込みを許可するロールです。
			/// <para>※PROLINKでは“MPD”</para>
			/// </summary>
			PlanningEngineer = 3,
			/// <summary>
			/// 特権的な装置へのパラメータ の読み出しと書き込みを行えるロールです。
			/// </summary>
			Administrator = 4,
			/// <summary>
			/// 初期権限。
			/// </summary>
			InitRole = 5,
		};

		/// <summary>
		/// データに変化があったときに、FDT本体に変化を伝えるイベントです。
		/// </summary>
		public event UserRoleHandler userRoleChange;

		/// <summary>
		/// ユーザレベルを変化したときに使用するイベントハンドラです。
		/// </summary>
		public int UserLevel
		{
			get
			{
				return this._userLevel;
			}
			set 
			{   
				this._userLevel = value;
				// Only this setter raises userRoleChange; SetUserLevel changes the level silently.
				this.OnUserRoleChange(this, new AsyncStatusEventArgs(TAsyncStatusEventArg.USERROLECHANGE, this._userLevel));
			
			}
		}

		///<summary>
		/// SetUserLeveL
		///</summary>
		public int SetUserLevel
		{
			set
			{
				this._userLevel = value;
			}
		}

		/// <summary>
		/// ユーザレベルを変化したときに使用するイベントハンドラです。
		/// </summary>
		public int GetUserLevel
		{
			get 
			{   
				return this._userLevel;			
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public clsUserRoleControl()
		{
			// Starts at InitRole (5), which checkObserverRole treats the same as Observer.
			this._userLevel = (int)Role.InitRole;
		}

		/// <summary>
		/// OBSERVERのRoleにあるかをチェックします。
		/// </summary>
		/// <returns>ユーザレベルにより Observer の場合 true を返す。</returns>
		public bool checkObserverRole()
		{
			// True only for 0 (Observer) and 5 (InitRole); levels 1 to 4 give false.
			if((this._userLevel == (int)Role.Observer)||(this._userLevel == (int)Role.InitRole))
				return true;
			else 
				return false;
		}

		/// <summary>
		/// OBSERVERのRoleにあるかをチェックします。
		/// </summary>
		/// <returns>ユーザレベルにより Observer の場合 true を返す。</returns>
		public bool checkObserverRole(int userlevel)
		{
			if((userlevel == (int)Role.Observer)||(userlevel == (int)Role.InitRole))
				return true;
			else 
				return false;
		}

		/// <summary>
		/// 閉じるボタンなどの
		/// </summary>
		/// <param name="msg">ユーザレベル情報</param>
        protected void OnUserRoleChange(object sender, AsyncStatusEventArgs msg)
        {
            if (this.userRoleChange != null) this.userRoleChange(sender, msg);
        }
	}
	#endregion

}
