/*
 * Registers this assembly for COM when an installer runs it and unregisters it on uninstall, so
 * the module's COM class can be created by its ProgId and class ID. Each action runs the base
 * installer step first and turns a false result from RegistrationServices into an
 * InstallException.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.Runtime.InteropServices;

namespace DTMPulseStatusLoopTest
{
    // /<summary>
    // /InstallHelper  class implements the custom Install/Uninstall actions for COM+ Installation/ Uninstallation.
    // /</summary>

    [System.ComponentModel.RunInstaller(true)]
    [ComVisible(false)]
    public class InstallHelper : System.Configuration.Install.Installer
    {
        public InstallHelper()
        {
        }
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            System.Runtime.InteropServices.RegistrationServices registrationServices = new System.Runtime.InteropServices.RegistrationServices();
            bool result;
            // SetCodeBase writes the assembly's file location into the registration, so COM can
            // load it from where it was installed.
            result = registrationServices.RegisterAssembly(
            this.GetType().Assembly,
            System.Runtime.InteropServices.AssemblyRegistrationFlags.SetCodeBase);

            // Throwing InstallException makes the installer treat this step as failed.
            if (!result)
            {
                // Installation failed, rollback

                throw new System.Configuration.Install.InstallException("Failed To Register for COM");
            }
        }
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
            System.Runtime.InteropServices.RegistrationServices registrationServices = new System.Runtime.InteropServices.RegistrationServices();
            bool result;
            result = registrationServices.UnregisterAssembly(
            this.GetType().Assembly);
            if (!result)
            {
                // Uninstall failed, rollback
                throw new System.Configuration.Install.InstallException("Failed To Unregister for COM");
            }
        }
    }
}
