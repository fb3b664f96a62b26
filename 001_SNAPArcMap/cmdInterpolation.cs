using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ArcMapUI;

namespace SNAP_ArcMap
{
	/// <summary>
	/// Summary description for cmdInterpolation.
	/// </summary>
	[Guid("1ea4df3e-2da8-41cc-822d-80215dbf186d")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("SNAP_ArcMap.cmdInterpolation")]
	public sealed class cmdInterpolation : BaseCommand
	{
        private IApplication m_application;

		#region COM Registration Function(s)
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
			// The doubled braces emit literal braces around the GUID, giving a key like
			// HKEY_CLASSES_ROOT\CLSID\{1ea4df3e-...}.
			string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
			// This registers the class in the ArcMap commands category so ArcMap can list it.
			MxCommands.Register(regKey);

		}
		/// <summary>
		/// Required method for ArcGIS Component Category unregistration -
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType)
		{
			string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
			// This must use the same key format as registration, or the entry is left behind.
			MxCommands.Unregister(regKey);

		}

		#endregion
		#endregion

		public cmdInterpolation()
		{
			base.m_category = "LORDATOR"; //localizable text
			base.m_caption = SNAP_ArcMap.Properties.Resources.CMD_NIP_NAME;	//localizable text 
			base.m_message = SNAP_ArcMap.Properties.Resources.CMD_NIP_NAME;	//localizable text
			base.m_toolTip = SNAP_ArcMap.Properties.Resources.CMD_NIP_NAME;	//localizable text 
            // m_name identifies the command, so it must stay unique among commands. m_category
            // groups it with the kernel density command.
            base.m_name = "LORDATOR_Interpolation";   //unique id, non-localizable (e.g. "MyCategory_MyCommand")
            try
            {
                // No bitmap is assigned. Any exception here is only written to Trace, and
                // construction continues.
                base.m_bitmap = null;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message, "Invalid Bitmap");
            }
		}

		#region Overriden Class Methods
		/// <summary>
		/// Occurs when this command is created
		/// </summary>
		/// <param name="hook">Instance of the application</param>
		public override void OnCreate(object hook)
		{
			if (hook == null)
				return;

            // If hook is not an IApplication, this yields null, and OnClick would then pass null
            // to amInterpolation.
            m_application = hook as IApplication;

			//Disable if it is not ArcMap
			if (hook is IMxApplication)
				base.m_enabled = true;
			else
				base.m_enabled = false;
		}

		/// <summary>
		/// Occurs when this command is clicked
		/// </summary>
		public override void OnClick()
		{
            // When the modal dialog closes, the form is disposed first and then pInterpolation, in
            // reverse order of the using statements.
            using (IInterpolation pInterpolation = new amInterpolation(m_application))
            using (frmInterpolation pForm = new frmInterpolation(pInterpolation))
            {
                pForm.ShowDialog();
            }
		}
		#endregion
	}
}
