using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.CATIDs;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Display;

namespace SNAP_ArcMap
{
	/// <summary>
	/// Summary description for cmdB2NBDistance.
	/// </summary>
	[Guid("c1559538-e7b0-4200-a896-24e7ff6acf8e")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("SNAP_ArcMap.cmdB2NBDistance")]
	public sealed class cmdB2NBDistance : BaseCommand
	{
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
			// The doubled braces are literal, so the key ends in the braced GUID, e.g.
			// "HKEY_CLASSES_ROOT\CLSID\{c1559538-e7b0-4200-a896-24e7ff6acf8e}".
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

		public cmdB2NBDistance()
		{
			base.m_category = "LORDATOR"; //localizable text 
			base.m_caption = Properties.Resources.CMD_B2NB_NAME;  //localizable text 
			// Message and tooltip reuse the caption, so all three follow the one localized
			// resource.
			base.m_message = base.m_caption;
			base.m_toolTip = base.m_caption;
			base.m_name = "LORDATOR_B2NBDistance";
			
			try
			{
				m_bitmap = null;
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
			// With no hook, m_application stays null and the enabled flag keeps its default.
			if (hook == null)
				return;
			
			// This is null when the hook is not an IApplication; the enabled check below tests the
			// hook separately.
			m_application = hook as IApplication;

			//Disable if it is not ArcMAp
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
			// The form takes the model, so the model is created first and disposed last, after the
			// form.
			using (INonBasicPoint m_B2NBDistance = new amB2NBDistance(m_application))
            {
                using (frmB2NBDistance frmB2NBDistance = new frmB2NBDistance(m_B2NBDistance))
                {
                    // The dialog is modal, so these using blocks end only once it is closed.
                    frmB2NBDistance.ShowDialog();
                }
            }
		}

		#endregion
	}
}
