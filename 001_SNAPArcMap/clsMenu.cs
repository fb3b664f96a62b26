/*
 * Defines a root-level ArcMap menu that gathers the extension's commands, and registers it with
 * COM in the ArcMap command-bars category. Registration and unregistration each format the class
 * GUID into a HKEY_CLASSES_ROOT\CLSID key and pass it to MxCommandBars. The constructor first
 * swaps a Japanese UI culture for English. It then adds commands by ProgID string in display
 * order, with BeginGroup calls splitting them into groups. Last, it hooks a handler that shows
 * unhandled Windows Forms UI-thread exceptions as warning boxes.
 */
using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Framework;
namespace SNAP_ArcMap
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("fe9c0a76-7955-4aa7-a0c7-76ea686376f4")]
    [ProgId("SNAP_ArcMap.clsMenu")]
    public sealed class mnuMain10 : BaseMenu, IRootLevelMenu
    {
        #region COM Registration Function(s)
        [ComRegisterFunction(), ComVisible(false)]
        private static void RegisterFunction(System.Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction(), ComVisible(false)]
        private static void UnregisterFunction(System.Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryRegistration(System.Type registerType)
        {
            // The doubled braces in the format string are literal braces, so a GUID of
            // fe9c0a76-7955-4aa7-a0c7-76ea686376f4 gives
            // HKEY_CLASSES_ROOT\CLSID\{fe9c0a76-7955-4aa7-a0c7-76ea686376f4}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Register(regKey);
        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(System.Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Unregister(regKey);
        }

        #endregion
        #endregion

        public mnuMain10()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
            // A culture name beginning with "ja" is replaced by neutral English before any item is
            // added, so resource strings loaded on this thread afterwards resolve to English.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja") ||
                System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja-JP"))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en", false);
            }

            // Each string is a command ProgID and must match the ProgId attribute of a registered
            // command class, as SNAP_ArcMap.cmdB2BDistance does; items appear in the order they
            // are added here.
            AddItem("SNAP_ArcMap.cmdNetworkVoronoi");
            // BeginGroup makes the next added item start a new group, so each call places a
            // separator between the items before and after it.
            BeginGroup();
            AddItem("SNAP_ArcMap.cmdKernelDensity");

            BeginGroup();

            AddItem("SNAP_ArcMap.cmdNND");
            AddItem("SNAP_ArcMap.cmdCNND");
            AddItem("SNAP_ArcMap.cmdLocalCNND");
            AddItem("SNAP_ArcMap.cmdKFunc");
            AddItem("SNAP_ArcMap.cmdCrossKFunc");
            AddItem("SNAP_ArcMap.cmdLocalCrossKFunc");
            AddItem("SNAP_ArcMap.cmdVCrossKFunc");

            BeginGroup();
            AddItem("SNAP_ArcMap.cmdInterpolation");

            BeginGroup();
            AddItem("SNAP_ArcMap.cmdDelaunay");

            BeginGroup();
            AddItem("SNAP_ArcMap.cmdClumping");

            BeginGroup();
            AddItem("SNAP_ArcMap.cmdRandomPoint");

            BeginGroup();
            AddItem("SNAP_ArcMap.cmdB2BDistance");
            AddItem("SNAP_ArcMap.cmdB2NBDistance");
            AddItem("SNAP_ArcMap.cmdNetwork");
            AddItem("SNAP_ArcMap.cmdPolygon");

            BeginGroup();
            AddItem("SNAP_ArcMap.cmdSetting");

            BeginGroup();
            AddItem("SNAP_ArcMap.cmdLicenseReg");
            // Application.ThreadException is static, so this handler catches unhandled exceptions
            // from any Windows Forms UI thread in the process, not only from this menu's commands.
            System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
        }
        /// <summary>
        /// Only the exception message is shown; the stack trace and inner exceptions are not
        /// displayed.
        /// </summary>
        private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(e.Exception.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        public override string Caption
        {
            get
            {
                return "LORDATOR";
            }
        }

        public override string Name
        {
            get { return "mnuMain"; }
        }
    }
}
