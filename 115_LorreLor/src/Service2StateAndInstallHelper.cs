/*
 * Declares the states that sequence the reader's device exchanges and the delegate for
 * state-change notices. It also declares an installer that registers the assembly for COM on
 * install and unregisters it on uninstall.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using BelneDor;

namespace LorreLor
{
	/// <summary>
	/// Each operation has a REQ_ value and a working value. The reader's entry methods go straight
	/// from IDLE to the working value.
	/// </summary>
	public enum EnumService2State : byte
	{
		SVCSTATE_IDLE = 0,
		SVCSTATE_REQ_READPARAM = 0x1,
		SVCSTATE_READ_PARAM = 0x2,
		SVCSTATE_REQ_RECOVER = 0x3,
		SVCSTATE_RESET_RECOVER = 0x4,
		SVCSTATE_REQ_READADDR = 0x5,
		SVCSTATE_READ_ADDR = 0x6,
		SVCSTATE_REQ_READ_INTERNAL = 0x7,
		SVCSTATE_READ_INTERNAL = 0x8,
		SVCSTATE_READ_FLOW = 0x9
	}

	public delegate void OnCommStateChange(object sender, BelneDor.AsyncStatusEventArgs msg);

	[ComVisible(false)]
	[RunInstaller(true)]
	public class InstallHelper : Installer
	{
		public InstallHelper()
		{
		}

		public override void Install(IDictionary stateSaver)
		{
			// The base installer runs first, and COM registration follows. If registration fails,
			// an InstallException is thrown.
			base.Install(stateSaver);

			RegistrationServices regService = new RegistrationServices();
			// SetCodeBase records the assembly's file location in the registration.
			if (!regService.RegisterAssembly(GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase))
			{
				throw new InstallException("Failed To Register for COM");
			}
		}

		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);

			RegistrationServices regService = new RegistrationServices();
			if (!regService.UnregisterAssembly(GetType().Assembly))
			{
				throw new InstallException("Failed To Unregister for COM");
			}
		}
	}
}
