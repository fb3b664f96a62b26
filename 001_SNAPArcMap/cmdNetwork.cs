using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
namespace SNAP_ArcMap
{
    /// <summary>
    /// ArcMap command that opens frmNetwork over an amTopology; it is disabled when the host is not
    /// ArcMap.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3f0e6a52-8d1c-4b7e-9a35-2c4d7e1b9f60")]
    [ProgId("SNAP_ArcMap.cmdNetwork")]
    public sealed class cmdNetwork : BaseCommand
    {
        #region COM Registration Function(s)
        /// <summary>
        /// Runs when the assembly is registered for COM; ComVisible(false) keeps it out of the COM
        /// interface.
        /// </summary>
        [ComRegisterFunction(), ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComVisible(false), ComUnregisterFunction()]
        static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // "{{{0}}}" wraps the GUID in braces, e.g.
            // HKEY_CLASSES_ROOT\CLSID\{3f0e6a52-8d1c-4b7e-9a35-2c4d7e1b9f60}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        #endregion
        #endregion

        /// <summary>
        /// Null until OnCreate receives a hook that is an IApplication; amTopology is given
        /// whatever is stored here.
        /// </summary>
        private ESRI.ArcGIS.Framework.IApplication m_application;

        public cmdNetwork()
        {
            this.m_category = "LORDATOR"; //localizable text 
            this.m_caption = global::SNAP_ArcMap.Properties.Resources.CMD_NW_NAME;
            this.m_message = global::SNAP_ArcMap.Properties.Resources.CMD_NW_NAME;  //localizable text 
            this.m_toolTip = global::SNAP_ArcMap.Properties.Resources.CMD_NW_NAME;
            this.m_name = "LORDATOR_Network";   //unique id, non-localizable (e.g. "MyCategory_MyCommand")
            try
            {
                // No icon is assigned, so the command has no bitmap.
                this.m_bitmap = null;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message, "Invalid Bitmap");
            }
        }

        #region Overridden Class Methods

        /// <summary>
        /// Occurs when this command is created
        /// </summary>
        /// <param name="hook">Instance of the application</param>
        public override void OnCreate(object hook)
        {
            // A null hook returns before m_enabled is set, so it keeps BaseCommand's default.
            if (hook == null)
                return;

            // "as" gives null instead of throwing when the hook is not an IApplication.
            m_application = hook as ESRI.ArcGIS.Framework.IApplication;

            //Disable if it is not ArcMap
            if (hook is ESRI.ArcGIS.ArcMapUI.IMxApplication)
                m_enabled = true;
            else
                m_enabled = false;
        }

        /// <summary>
        /// Occurs when this command is clicked
        /// </summary>
        public override void OnClick()
        {
            // The form works through ITopology. When the modal dialog closes, the form is disposed
            // first, then the topology object.
            using (ITopology Topology = new amTopology(m_application))
            {
                using (frmNetwork frmNetwork = new frmNetwork(Topology))
                {
                    frmNetwork.ShowDialog();
                }
            }
        }
        #endregion
    }
}
