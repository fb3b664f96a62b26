/*
 * Adds an ArcMap command that opens the license registration form. When the assembly is registered
 * for COM, RegisterFunction and UnregisterFunction add or remove the class's CLSID under the
 * ArcMap command category, which is how ArcMap finds the command. The constructor sets category,
 * caption, message and tooltip from resources. OnCreate enables the command only when the hook is
 * an ArcMap application, and OnClick shows the form modally and disposes it once it closes.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;

namespace SNAP_ArcMap
{
    /// <summary>
    /// This GUID is the CLSID written into the registry key built below, so changing it registers
    /// the command under a different key.
    /// </summary>
    [Guid("9067a628-bf85-489d-a98d-9c96070380bc")]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [ProgId("SNAP_ArcMap.cmdLicenseReg")]
    public sealed class cmdLicenseReg : BaseCommand
    {
        #region private membervariables
        private ESRI.ArcGIS.Framework.IApplication m_application;
        #endregion

        #region COM Registration Function(s)
        [ComVisible(false)]
        [ComRegisterFunction()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);

        }

        [ComVisible(false)]
        [ComUnregisterFunction()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }
        #endregion

        #region ArcGIS Component Category Registrar generated code
        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces are escapes in string.Format, so the key ends in the GUID wrapped
            // in single braces, the CLSID form used under HKEY_CLASSES_ROOT.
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

        #region overwritten class
        public cmdLicenseReg()
        {
            m_name = "";
            m_category = "LORDATOR";
            m_caption = Properties.Resources.CMD_License_REG_NAME;
            m_message = Properties.Resources.CMD_License_REG_NAME;
            m_toolTip = Properties.Resources.CMD_License_REG_NAME;
            // This later assignment is the name that stays on the command, replacing the empty
            // value set first.
            m_name = "LORDATOR_LicenseReg";

            try
            {
                m_bitmap = null;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message, "Invalid Bitmap");
            }
        }
        public override void OnCreate(object hook)
        {
            // With a null hook the method returns early, leaving m_application unset and the
            // enabled flag as BaseCommand holds it.
            if (hook == null)
                return;

            m_application = hook as IApplication;

            //Disable if it is not ArcMap
            if (hook is ESRI.ArcGIS.ArcMapUI.IMxApplication)
                m_enabled = true;
            else
                m_enabled = false;
        }
        public override void OnClick()
        {
            // ShowDialog blocks until the form closes, and the using block then disposes the form
            // even if showing it throws.
            using (frmLicenseReg frm = new frmLicenseReg())
            {
                frm.ShowDialog();
            }
        }
        #endregion
    }

}
