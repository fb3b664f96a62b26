using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Command that works in ArcMap/Catalog
    /// </summary>
    [Guid("6ca7239c-75fd-4bc4-b7a8-05e4a74f2475")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SNAP_ArcMap.cmdNetworkVoronoi")]
    public sealed class cmdVoronoi : BaseCommand
    {
        #region COM
        /// <summary>
        /// Hidden from COM so that only the registrar calls it during registration.
        /// </summary>
        [ComVisible(false)]
        [ComRegisterFunction]
        static void RegisterFunction(System.Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction]
        [ComVisible(false)]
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
            // Literal braces around the GUID match the registry layout of CLSID keys.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // Registers the command as ArcMap-only; it is then offered in the Customize dialog.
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
        /// Main
        /// </summary>
        public cmdVoronoi()
        {
            base.m_category = "LORDATOR";
            base.m_caption = Properties.Resources.CMD_NV_NAME;
            base.m_message = Properties.Resources.CMD_NV_NAME;
            base.m_toolTip = Properties.Resources.CMD_NV_NAME;
            // Must stay unique and stable because saved toolbar layouts refer to the command by
            // this name.
            base.m_name = "LORDATOR_NetworkVoronoiDiagram";   //unique id, non-localizable (e.g. "MyCategory_ArcMapCommand")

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
            if (hook == null)
                return;

            // The cast yields null for hooks that are not an IApplication.
            m_application = hook as IApplication;

            // Keeps the command usable only inside ArcMap, as amVoronoi is given the ArcMap
            // application.
            if (hook is IMxApplication)
                m_enabled = true;
            else
                m_enabled = false;
        }

        public override void OnClick()
        {
            // The form is disposed first, then the analysis object it was given.
            using(IVoronoi vd = new amVoronoi(m_application))
            using (frmVoronoi frm = new frmVoronoi(vd))
            {
                // Blocks until the dialog closes, so disposal happens only after the user
                // finishes.
                frm.ShowDialog();
            }
        }
    }
}
