/*
 * Registers this assembly for COM when the installer runs it, and unregisters it on uninstall; if
 * either registration call returns false, an InstallException stops the operation.
 */
using System.Runtime.InteropServices;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;

namespace DTMLoopTestModule
{
    [RunInstaller(true), ComVisible(false)]
    public class InstallHelper : Installer
    {
        public InstallHelper()
        {
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            RegistrationServices regTool = new RegistrationServices();
            // SetCodeBase records the assembly's file location in the registration, so COM clients
            // can load it from where it was installed.
            bool done = regTool.RegisterAssembly(this.GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase);
            if (done == false)
            {
                throw new InstallException("Failed To Register for COM");
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            RegistrationServices regTool = new RegistrationServices();
            // Removes the registration entries that Install added for this same assembly.
            bool done = regTool.UnregisterAssembly(this.GetType().Assembly);
            if (done == false)
            {
                throw new InstallException("Failed To Unregister for COM");
            }
        }
    }
}
