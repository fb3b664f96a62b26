using System;

using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

namespace SNAP_ArcMap
{
    /// <summary>
    /// LORDATORToolbar ArcMap 10.0
    /// </summary>
    [Guid("1bbb1d9f-47d2-4632-8e21-8458b458b7b7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SNAP_ArcMap.LORDATORToolbar")]
    public sealed class LORDATORToolbar10 : BaseToolbar
    {
        #region COM Registration Function(s)
        /// <summary>
        /// Runs when the assembly is registered for COM, so ArcMap can find the toolbar without any
        /// user setup.
        /// </summary>
        [ComRegisterFunction()]
        [ComVisible(false)]
        static void RegisterFunction(System.Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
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
            // Doubled braces emit literal braces, giving a key like
            // HKEY_CLASSES_ROOT\CLSID\{1bbb1d9f-47d2-4632-8e21-8458b458b7b7}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // Filing the CLSID under the MxCommandBars category is what makes ArcMap list this
            // class as a toolbar.
            ESRI.ArcGIS.ADF.CATIDs.MxCommandBars.Register(regKey);
        }

        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            ESRI.ArcGIS.ADF.CATIDs.MxCommandBars.Unregister(regKey);
        }

        #endregion
        #endregion

        public LORDATORToolbar10()
        {
            // The item is looked up by ProgID, so this string must match the ProgId attribute of a
            // registered command.
            this.AddItem("SNAP_ArcMap.clsMenu");
        }

        public override string Caption
        {
            get
            {
                // Title the user sees on the toolbar.
                return "LORDATOR";
            }
        }

        public override string Name
        {
            get
            {
                // Identifier that ArcMap keeps for the toolbar; changing it makes it a different
                // toolbar for saved layouts.
                return "LORDATORToolbar";
            }
        }
    }
}
