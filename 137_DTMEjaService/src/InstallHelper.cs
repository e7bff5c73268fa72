/*
 * Installer that registers this assembly for COM when installed and unregisters it when
 * uninstalled, throwing InstallException when RegistrationServices reports failure.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;

namespace DTMEjaService
{
	[RunInstaller(true)]
	[ComVisible(false)]
	public class InstallHelper : Installer
	{
		public InstallHelper()
		{
		}

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);

			RegistrationServices regSrv = new RegistrationServices();
			// SetCodeBase records the assembly's file location in the registration, so COM can
			// load it from there.
			if (!regSrv.RegisterAssembly(this.GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase))
			{
				throw new InstallException("Failed To Register for COM");
			}
		}

		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);

			RegistrationServices regSrv = new RegistrationServices();
			if (!regSrv.UnregisterAssembly(this.GetType().Assembly))
			{
				throw new InstallException("Failed To Unregister for COM");
			}
		}
	}
}
