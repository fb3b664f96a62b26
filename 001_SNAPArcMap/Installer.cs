/*
 * Registers the assembly's types with COM when setup runs and unregisters them on uninstall. The
 * install tooling finds this class through its RunInstaller attribute. Each override lets the base
 * Installer do its work first, then calls RegistrationServices on the assembly that contains this
 * class.
 */
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SNAP_ArcMap
{
	[RunInstaller(true)]
	public class SNAPInstaller10 : Installer
	{
        private System.ComponentModel.IContainer components;

        public SNAPInstaller10()
		{
			InitializeComponent();
		}

        #region InstallerMethods

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            RegistrationServices regAssembly = new RegistrationServices();
            // SetCodeBase writes the assembly's file location into the registry, so COM can load
            // it from where it was installed.
            regAssembly.RegisterAssembly(this.GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            RegistrationServices regAssembly = new RegistrationServices();
            regAssembly.UnregisterAssembly(this.GetType().Assembly);
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
	}
}
