namespace  DTMLoopTestModule
{
	//定义读取仪表信息的状态
	public enum EnumServiceState : byte
	{
		/// <summary>
		/// The REQ_ states come before their running states; the readers act only in READ_PARAM and
		/// READ_INIT_SHOW.
		/// </summary>
		SVCSTATE_IDLE = 0,  //空闲
		SVCSTATE_REQ_READPARAM,   //准备发送命令读数据
		SVCSTATE_READ_PARAM,      //正在读数据
		SVCSTATE_REQ_WRITE,       //准备发送命令写数据
		SVCSTATE_WRITE,           //正在写数据
		SVCSTATE_REQ_READ_INIT_SHOW, //准备发送命令读初次显示的数据
		SVCSTATE_READ_INIT_SHOW,   //正在读初次显示的数据
	}
}
