using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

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
	/// Summary description for cmdCNND.
	/// </summary>
	[Guid("5c371d25-e9ca-4994-b787-cd0f67c43182")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("SNAP_ArcMap.cmdCNND")]
	public sealed class cmdCNND : BaseCommand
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
			// The doubled braces are literal, giving
			// "HKEY_CLASSES_ROOT\CLSID\{5c371d25-e9ca-4994-b787-cd0f67c43182}".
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

		public cmdCNND()
		{
			base.m_category = "LORDATOR"; //localizable text 
			base.m_caption = Properties.Resources.CMD_NCNND_NAME;  //localizable text 
			// Message and tooltip reuse the caption, so all three follow the one localized
			// resource.
			base.m_message = base.m_caption;
			base.m_toolTip = base.m_caption;
			base.m_name = "LORDATOR_CNND";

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
			// An early return leaves m_application null, and OnClick then hands that null to the
			// model.
			if (hook == null)
				return;
			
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
			// The model and form classes are shared with the cross K function; passing
			// DistanceMethodTypeForTwoLyr.CNND is what sets this command apart.
			using (ICNND_CrossKFunc m_CNND = new amCNND_CrossKFunc(m_application
				, DistanceMethodTypeForTwoLyr.CNND))
            {
                // The form takes the model, so the form is disposed first and the model after it.
                using (frmCNND_CrossKFunc frmCNND = new frmCNND_CrossKFunc(m_CNND))
                {
                    // ShowDialog blocks, so disposal waits until the user closes the dialog.
                    frmCNND.ShowDialog();
                }
            }
		}

		#endregion
	}
}
