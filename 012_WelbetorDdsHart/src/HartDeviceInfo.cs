/*
 * Holds a set of device description numbers as plain unsigned integers, each behind a get/set
 * property with no validation, range check or link between fields, so any value, zero included, is
 * kept as given. A new instance has every field at zero. It implements IDisposable, but no member
 * here holds or releases a resource.
 */
#pragma warning disable 1591

namespace Welbetor.Dds.Hart
{
	using System;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Security;
	using Microsoft.Win32;
public class HartDeviceInfo: global::System.IDisposable
{
	private uint m_expandedDeviceType;
	private uint m_pollAddr;
	private uint m_preamble;
	private uint m_univCmdRev;
	private uint m_devRev;
	private uint m_softRev;
	private uint m_hardRev;
	private uint m_phySignalCode;
	private uint m_devFlags;
	private uint m_respPreambles;
	private uint m_maxDevVars;
	private uint m_deviceNo;
	private uint m_cfgChngCnt;
	private uint m_extDevStatus;
	private uint m_nUseCache;
	private uint m_expandedManufacID;

	/// <summary>
	/// Leaves all sixteen fields at zero; callers fill them through the setters one at a time, in
	/// any order.
	/// </summary>
	public HartDeviceInfo()
	{
	}

	private void OnDispose()
	{
	}

	public uint expandedDeviceType
	{
		get
		{
			return m_expandedDeviceType;
		}
		set
		{
			m_expandedDeviceType = value;
		}
	}

	public uint pollAddr
	{
		get
		{
			return m_pollAddr;
		}
		set
		{
			m_pollAddr = value;
		}
	}

	public uint preamble
	{
		get
		{
			return m_preamble;
		}
		set
		{
			m_preamble = value;
		}
	}

	public uint univCmdRev
	{
		get
		{
			return m_univCmdRev;
		}
		set
		{
			m_univCmdRev = value;
		}
	}

	public uint devRev
	{
		get
		{
			return m_devRev;
		}
		set
		{
			m_devRev = value;
		}
	}

	public uint softRev
	{
		get
		{
			return m_softRev;
		}
		set
		{
			m_softRev = value;
		}
	}

	public uint hardRev
	{
		get
		{
			return m_hardRev;
		}
		set
		{
			m_hardRev = value;
		}
	}

	public uint phySignalCode
	{
		get
		{
			return m_phySignalCode;
		}
		set
		{
			m_phySignalCode = value;
		}
	}

	public uint devFlags
	{
		get
		{
			return m_devFlags;
		}
		set
		{
			m_devFlags = value;
		}
	}

	public uint respPreambles
	{
		get
		{
			return m_respPreambles;
		}
		set
		{
			m_respPreambles = value;
		}
	}

	public uint maxDevVars
	{
		get
		{
			return m_maxDevVars;
		}
		set
		{
			m_maxDevVars = value;
		}
	}

	public uint deviceNo
	{
		get
		{
			return m_deviceNo;
		}
		set
		{
			m_deviceNo = value;
		}
	}

	public uint cfgChngCnt
	{
		get
		{
			return m_cfgChngCnt;
		}
		set
		{
			m_cfgChngCnt = value;
		}
	}

	public uint extDevStatus
	{
		get
		{
			return m_extDevStatus;
		}
		set
		{
			m_extDevStatus = value;
		}
	}

	public uint nUseCache
	{
		get
		{
			return m_nUseCache;
		}
		set
		{
			m_nUseCache = value;
		}
	}

	public uint expandedManufacID
	{
		get
		{
			return m_expandedManufacID;
		}
		set
		{
			m_expandedManufacID = value;
		}
	}

	/// <summary>
	/// Receives true from Dispose, but the body does nothing for either value, so disposing changes
	/// no field and the instance stays usable afterwards.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	/// <summary>
	/// Calls Dispose(true) and then GC.SuppressFinalize; calling it twice is harmless because
	/// neither step changes any state here.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

#pragma warning restore 1591
