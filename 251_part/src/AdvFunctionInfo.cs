/// <summary>
/// Holds the identity of one function (manufacturer ID, device type, revision and function number)
/// together with the interface it was built with. CloseFucntion asks that interface to close the
/// function only when the interface is an IAdvInterface2. The object also serves as its own
/// online-state source: it keeps a single watcher slot, and RaiseOnlineStateChanged forwards each
/// state change to whatever watcher is currently in that slot.
/// </summary>
public class AdvFunctionInfo : IAdvAdaptor, IOnlineState
{
    private IAdvInterface m_pAdvInterface;
    private uint m_nManufacId;		//厂家ID
    private uint m_nDevType;			//设备类型 
    private uint m_nDevRev;			//设备版本
    private int m_nFunctionNo;		//功能号
    private IOnlineStateWatcher m_pOnlineStateWatcher;
    public AdvFunctionInfo(IAdvInterface advInterface, uint manufacId, uint devType, uint devRev, int functionNo)
    {
        m_pAdvInterface = advInterface;
        m_nManufacId = manufacId;
        m_nDevType = devType;
        m_nDevRev = devRev;
        m_nFunctionNo = functionNo;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool CloseFucntion()
    {
        // An interface without IAdvInterface2 has no close call, so closing counts as successful.
        // A null interface also ends up returning true, through the else branch.
        if (m_pAdvInterface != null && !typeof(IAdvInterface2).IsAssignableFrom(m_pAdvInterface.GetType()))
        {
            return true;
        }
        IAdvInterface2 pIAdvInterface2 = this.m_pAdvInterface as IAdvInterface2;
        if (pIAdvInterface2 != null)
        {
            return pIAdvInterface2.CloseQualeNor(m_nManufacId, m_nDevType, m_nDevRev, m_nFunctionNo);
        }
        else
        {
            return true;
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool AddOnlineStateWatcher(IOnlineStateWatcher watcher)
    {
        // Only one watcher is kept, so adding another replaces the previous one.
        m_pOnlineStateWatcher = watcher;
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool RemoveOnlineStateWatcher(IOnlineStateWatcher watcher)
    {
        // Clears the slot whatever watcher is passed, even one that was never added.
        m_pOnlineStateWatcher = null;
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool RaiseOnlineStateChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isOnline)
    {
        // Copying the field to a local means a concurrent remove between the null check and the
        // call cannot cause a null dereference.
        var watcher = m_pOnlineStateWatcher;
        if (watcher != null)
        {
            watcher.SetOnlineStateChanged(isOnline);
        }
        return true;
    }

    public virtual IOnlineState GetOnlineState()
    {
        // Never returns null, which IAdvAdaptor treats as meaning online state is unsupported.
        return this;
    }

}
