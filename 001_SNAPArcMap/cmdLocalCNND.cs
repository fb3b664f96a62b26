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
	/// Summary description for cmdLocalCNND.
	/// </summary>
	[Guid("74675974-cf8f-42a4-a265-5dbbd0438484")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("SNAP_ArcMap.cmdLocalCNND")]
	public sealed class cmdLocalCNND : BaseCommand
	{
        /// <summary>
        /// Null until OnCreate receives a hook that is an IApplication.
        /// </summary>
        private IApplication m_application;

		#region COM Registration Function(s)
		/// <summary>
		/// Runs when the assembly is registered for COM; ComVisible(false) keeps it out of the COM
		/// interface.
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
			// The verbatim string yields the same key as the escaped form, e.g.
			// HKEY_CLASSES_ROOT\CLSID\{74675974-cf8f-42a4-a265-5dbbd0438484}.
			string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
			MxCommands.Register(regKey);

		}
		/// <summary>
		/// Required method for ArcGIS Component Category unregistration -
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType)
		{
			string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
			MxCommands.Unregister(regKey);

		}

		#endregion
		#endregion

		public cmdLocalCNND()
		{
			base.m_category = "LORDATOR"; //localizable text
			base.m_caption = Properties.Resources.CMD_LocalNCNND_NAME;  //localizable text 
			base.m_message = Properties.Resources.CMD_LocalNCNND_NAME;  //localizable text 
			base.m_toolTip = Properties.Resources.CMD_LocalNCNND_NAME;  //localizable text 
			base.m_name = "LORDATOR_LocalCNND";   //unique id, non-localizable (e.g. "MyCategory_MyCommand")
            
			try
			{
				// The resource name comes from the class name, "cmdLocalCNND.bmp", looked up in
				// this type's namespace; renaming the class changes it.
				string bitmapResourceName = GetType().Name + ".bmp";
				base.m_bitmap = new Bitmap(GetType(), bitmapResourceName);
			}
			catch (Exception ex)
			{
				// A missing bitmap is only traced; the command is still built, without an icon.
				Trace.WriteLine(ex.Message, "Invalid Bitmap");
			}
		}

		#region Overriden Class Methods
		/// <summary>
		/// Occurs when this command is created
		/// </summary>
		/// <param name="hook">Instance of the application</param>
		public override void OnCreate(object hook)
		{
			// A null hook returns before m_enabled is set, so it keeps BaseCommand's default.
			if (hook == null)
				return;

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
			// cmdLocalCrossKFunc uses the same calculator and form; only the
			// DistanceMethodTypeForTwoLyr value differs. The form is disposed before the
			// calculator.
			using (ILocal_CNND_CrossKFunc m_LocalCNND = new amLocal_CNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.LocalCNND))
			using (frmLocal_CNND_CrossKFunc frmLocalCNND = new frmLocal_CNND_CrossKFunc(m_LocalCNND))
			{
				frmLocalCNND.ShowDialog();
			}
		}
		#endregion
	}
}
