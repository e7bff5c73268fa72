/*
 * Registers the assembly for COM, with its code base, when installed and unregisters it when
 * uninstalled; either failure aborts with an InstallException after the base installer step has
 * run.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;

namespace DTMCalibModule
{
   /// <summary>
   /// ComVisible(false) keeps this installer class out of the COM registration it performs.
   /// </summary>
   [ComVisible(false)]
   [RunInstaller(true)]
   public class InstallHelper : Installer
   {
      public InstallHelper()
      {
      }

      public override void Install( IDictionary stateSaver )
      {
         base.Install(stateSaver);

         RegistrationServices regsrv = new RegistrationServices();
         if(!regsrv.RegisterAssembly(this.GetType().Assembly, 
            AssemblyRegistrationFlags.SetCodeBase))
            throw (new InstallException("Failed To Register for COM"));
      }

      public override void Uninstall( IDictionary savedState )
      {
         base.Uninstall (savedState);

         RegistrationServices regsrv = new RegistrationServices();
         if (!regsrv.UnregisterAssembly(this.GetType().Assembly))
         throw (new InstallException("Failed To Unregister for COM"));
      }
   }
}
