/*
 * Registers this assembly for COM when the setup installer runs, and unregisters it on uninstall;
 * the RunInstaller attribute lets the installer tools find the class. Each step runs the base
 * Installer logic first. A registration failure throws InstallException, which aborts that step.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using System.Reflection;


namespace DTMYtaProcessVariable
{
    [RunInstaller(true)]
    [ComVisible(false)]
    public class InstallHelper : Installer
    {
        public InstallHelper()
        { 
            // 何もしない
        }

        #region Implementation of Installer
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            // ここでアセンブリの登録
            RegistrationServices rs = new RegistrationServices();
            // SetCodeBase writes the assembly's file location into the registry, so COM can load
            // it from where it was installed.
            if (!rs.RegisterAssembly(
                this.GetType().Assembly,
                AssemblyRegistrationFlags.SetCodeBase))
            {
                throw new InstallException("Failed To Register for COM");
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            RegistrationServices rs = new RegistrationServices();
            if (!rs.UnregisterAssembly(this.GetType().Assembly))
            {
                throw new InstallException("Failed To Unregister for COM");
            }
        }
        #endregion

        
    }
}
