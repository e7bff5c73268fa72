namespace BelneDor
{
	/// <summary>
	/// Summary description for IActXDisplayParameter.
	/// </summary>
	public interface IActXDisplayParameter 
	{
        /// <summary>
        /// 根据ID，刷新显示该参数的的显示控件的显示值
        /// </summary>
        /// <param name="nameID">参数名称ID</param>
        /// <param name="varNewValue">新数值</param>
			void DisplayParameterByID(string nameID,object varNewValue);

        /// <summary>
        /// The observeItem argument is an int with no named flags; its meaning is set by the
        /// caller.
        /// </summary>
        void UpdateParamDisplay(string nameID, object pInfo, int observeItem);
	}
}
