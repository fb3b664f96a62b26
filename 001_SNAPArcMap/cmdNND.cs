using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Command that works in ArcMap/Catalog
    /// </summary>
    [Guid("f842e7c3-c7b8-4d07-8202-b03e0a878562")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SNAP_ArcMap.cmdNND")]
    public sealed class cmdNND : BaseCommand
    {
        #region COM Registration Function(s)
        [ComVisible(false)]
        [ComRegisterFunction()]
        static void RegisterFunction(System.Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComVisible(false)]
        [ComUnregisterFunction()]
        static void UnregisterFunction(System.Type registerType)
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
            // Produces the same braced CLSID key as the GUID attribute above, so the category
            // entry points at this class.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // The MxCommands category is what lists this command in the ArcMap Customize dialog.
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

        #region Function

        /// <summary>
        /// Main
        /// </summary>
        public cmdNND()
        {

            // Commands sharing this category string are grouped together in the Customize dialog.
            base.m_category = "LORDATOR";
            base.m_caption = Properties.Resources.CMD_NNND_NAME;
            base.m_message = Properties.Resources.CMD_NNND_NAME;
            base.m_toolTip = Properties.Resources.CMD_NNND_NAME;
            // Must stay unique across all commands and unchanged, because ArcMap stores
            // customizations by this name.
            base.m_name = "LORDATOR_NND";   //Unique ID, non-localizable (for example, "MyCategory_ArcMapCommand")

            try
            {
                base.m_bitmap = null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "Invalid Bitmap");
            }
        }

        private IApplication m_application;

        public override void OnCreate(object hook)
        {

            // Without a hook there is no application to use, so the command keeps its base-class
            // state.
            if (hook == null)
                return;

            // Null when the hook is not an IApplication, and the analysis object then receives
            // null.
            m_application = hook as IApplication;

            //Disable if it is not ArcMap
            if (hook is IMxApplication)
                m_enabled = true;
            else
                m_enabled = false;
        }

        public override void OnClick()
        {
            // Nested usings dispose in reverse order, so the form is disposed before the analysis
            // object it was given.
            using (INND_KFunc nnd = new amNND_KFunc(m_application,DistanceMethodTypeForOneLyr.NND))
            using (frmNND_KFunc frm = new frmNND_KFunc(nnd))
            {
                // Modal, so both objects stay alive until the dialog closes.
                frm.ShowDialog();
            }
        }
        #endregion
    }
}
