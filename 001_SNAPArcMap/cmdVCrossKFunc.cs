using System;
using System.Diagnostics;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ADF.BaseClasses;
using System.Runtime.InteropServices;

namespace SNAP_ArcMap
{
    /// <summary>
    /// 
    /// VK関数
    /// 
    /// </summary>

    [ProgId("SNAP_ArcMap.cmdVCrossKFunc")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2bf4dfa3-9536-4495-8834-c13cbe133176")]
    public sealed class cmdVCrossKFunc : ESRI.ArcGIS.ADF.BaseClasses.BaseCommand
    {
        #region COM Registration Function(s)
        /// <summary>
        /// COM registration entry point called by regasm. ComVisible(false) keeps it out of the
        /// exported interface.
        /// </summary>
        [ComRegisterFunction()]
        [ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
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
            // The doubled braces yield {guid}, the CLSID key form under HKEY_CLASSES_ROOT.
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

        private IApplication m_application;

        /// <summary>
        /// Caption, message and tooltip all share one resource string, so editing that string
        /// changes all three.
        /// </summary>
        public cmdVCrossKFunc()
        {
            this.m_category = "LORDATOR" ; //localizable text 
            this.m_caption = Properties.Resources.CMD_NVCKF_NAME ; //localizable text 
            this.m_message = Properties.Resources.CMD_NVCKF_NAME ;  //localizable text 
            this.m_toolTip = Properties.Resources.CMD_NVCKF_NAME ;  //localizable text 
            // Unique, non-localized command identifier. It must differ from the other LORDATOR
            // commands.
            this.m_name = "LORDATOR_VCrossKFunc";   //unique id, non-localizable (e.g. "MyCategory_ArcMapCommand")

            try
            {
                // Nothing is loaded here, so the try and catch only apply if a bitmap is added.
                this.m_bitmap = null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "Invalid Bitmap");
            }
        }

        #region Overridden Class Methods

        /// <summary>
        /// Occurs when this command is created
        /// </summary>
        /// <param name="hook">Instance of the application</param>
        public override void OnCreate(object hook)
        {
            if (hook == null)
                return;

            // This is null when the hook is not IApplication. The null value is still handed to
            // amCNND_CrossKFunc on click.
            m_application = hook as IApplication;

            //Disable if it is not ArcMap
            if (hook is IMxApplication)
                m_enabled = true;
            else
                m_enabled = false;
        }

        /// <summary>
        /// Occurs when this command is clicked
        /// </summary>
        public override void OnClick()
        {
            // VCrossKFunction is the distance method this command passes to amCNND_CrossKFunc. The
            // form receives the configured object.
            using (ICNND_CrossKFunc cnnd_crosskfunc = new amCNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.VCrossKFunction))
            {
                // Nested using blocks dispose the form first, then the object it holds.
                using (frmCNND_CrossKFunc frmVCrossKFunc = new frmCNND_CrossKFunc(cnnd_crosskfunc))
                {
                    frmVCrossKFunc.ShowDialog();
                }
            }                
        }
        #endregion
    }
}
