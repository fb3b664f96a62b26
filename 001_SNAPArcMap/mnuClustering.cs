using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
using System;
using System.Runtime.InteropServices;


namespace SNAP_ArcMap
{
    // バージョン4.0以降

    /// <summary>
    /// Summary description for mnuClustering10.
    /// </summary>
    [ProgId("SNAP_ArcMap.mnuClustering")]
    [Guid("bf041dc9-9c0d-41f7-9ac8-400de7a282fd")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class mnuClustering10 : BaseMenu
    {
        #region COM Registration Function(s)
        /// <summary>
        /// Runs when the assembly is registered for COM and adds this class to the ArcMap
        /// command-bar category so it can appear as a menu.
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
            // The doubled braces produce literal braces around the GUID, giving a key such as
            // HKEY_CLASSES_ROOT\CLSID\{bf041dc9-9c0d-41f7-9ac8-400de7a282fd}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Register(regKey);
        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Unregister(regKey);
        }

        #endregion
        #endregion

        public mnuClustering10()
        {
            // This string must match the ProgId of the command class, or the menu has no working
            // entry.
            AddItem("SNAP_ArcMap.cmdClumping");
        }

        public override string Caption
        {
            get { return "Network clustering"; }
        }

        public override string Name
        {
            // Name is the internal identifier, and Caption is the text the user sees.
            get { return "mnuClustering"; }
        }
    }
}
