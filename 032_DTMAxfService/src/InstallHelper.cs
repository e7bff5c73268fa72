using System.Configuration.Install;
using System.Collections;
using System.Runtime.InteropServices;

namespace DTMAxfService
{
    /// <summary>
    /// Summary description for InstallHelper.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    [ComVisible(false)]
    public class InstallHelper : System.Configuration.Install.Installer
    {
        public InstallHelper() {}

        /// <summary>
        /// Overrides the <see cref="Installer.Install"/> method.
        /// </summary>
        /// <param name="stateSaver">An <see cref="IDictionary"/> used to save information needed to perform a commit, rollback, or uninstall operation.</param>
        public override void Install(IDictionary stateSaver)
        {
            // Base installation runs first so a registration failure below aborts the install
            // through InstallException, letting the installer roll back.
            base.Install(stateSaver);
            RegistrationServices r = new RegistrationServices();
            // SetCodeBase records the assembly path, so COM clients can load it without it being
            // in the global assembly cache.
            if (!r.RegisterAssembly(this.GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase))
            {
                throw new InstallException("Failed To Register for COM");
            }            
        }

        /// <summary>
        /// Overrides the <see cref="Installer.Uninstall(IDictionary)"/> method.
        /// </summary>
        /// <param name="savedState">An <see cref="IDictionary"/> that contains the state of the computer before the installation was attempted.</param>
        public override void Uninstall(IDictionary savedState)
        {
            // Unregistration happens after the base uninstall; a failure throws and leaves the
            // uninstall incomplete.
            base.Uninstall(savedState);

            RegistrationServices r = new RegistrationServices();
            if (!r.UnregisterAssembly(this.GetType().Assembly))
            {
                throw new InstallException("Failed To Unregister for COM");
            }
        }
    }
}
