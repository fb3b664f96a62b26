/*
 * Holds the settings for a network topology export, fills form combo boxes and check boxes with
 * layer and field names from the focused map, and runs the export through a SNAPLib object.
 * Excecute first hands the boundary and network to the library, then checks the network and asks
 * the user how to go on if that check fails. It then writes segment, node and link CSV files, one
 * for each Dir/FileName pair. Callers set the properties before calling Excecute. The status-bar
 * progress bar is hidden and the library object disposed on every exit from its try block.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using SNAP_ArcMap.Properties;

namespace SNAP_ArcMap
{
	/// <summary>
	/// amTopology の概要の説明です。
	/// </summary>
	class amTopology : ITopology, INetwork, IDisposable
	{
        /// <summary>
        /// Base file name of the shapefile written into Dir1 when the user picks classification
        /// after a failed network check.
        /// </summary>
        private string m_strFileNameWarning = "WARNING";

		private IApplication m_pApp;
        private IMxDocument m_pMxDocument;
        private IMap m_pMap;

		public amTopology(IApplication pApp)
		{
			m_pApp = pApp;
            // The map is read once here, so every combo-box fill and layer lookup in this object
            // uses the map that had focus when it was built.
            m_pMxDocument = (IMxDocument)m_pApp.Document;
            m_pMap = m_pMxDocument.ActiveView.FocusMap;

			// Defaults until the caller assigns real values; Excecute uses whatever the properties
			// hold at call time.
			m_blnNetwork_3D = false;
			m_strNetwork_Layer = "";
			m_strNetwork_GroupNoField = "";
			m_strNetwork_LogicalLenFld = "";
			m_strDirectedField = "";
			m_intDirection = 0;

			m_strDir1 = "";
			m_strFileName1 = "";
			m_strDir2 = "";
			m_strFileName2 = "";
			m_strDir3 = "";
			m_strFileName3 = "";

			m_blnOutput_Node = false;

			//Point Type
			m_blnOutput_AccessPoint = false;
			m_blnOutput_NonAccessPoint = false;
			m_blnOutput_BoundaryPoint = false;
		}

		public void Dispose()
		{
		}

		#region ITopology メンバ

		private bool m_blnNetwork_3D;
		public bool Network_3D
		{
			get {return m_blnNetwork_3D;}
			set {m_blnNetwork_3D = value;}
		}

		private string m_strNetwork_Layer;
		public string Network_Layer
		{
			get {return m_strNetwork_Layer;}
			set {m_strNetwork_Layer = value;}
		}

		private string m_strNetwork_GroupNoField;
		public string Network_GroupNoField 
		{
			get {return m_strNetwork_GroupNoField;}
			set {m_strNetwork_GroupNoField = value;}
		}

		private string m_strNetwork_LogicalLenFld;
		public string Network_LogicalLengthField 
		{
			get {return m_strNetwork_LogicalLenFld;}
			set {m_strNetwork_LogicalLenFld = value;}
		}

		private string m_strDirectedField;
		public string DirectedField 
		{
			get {return m_strDirectedField;}
			set {m_strDirectedField = value;}
		}

		/// <summary>
		/// Passed unchanged to SetNetwork; the B2B form sets 0 for neither direction radio checked,
		/// 1 for outward and 2 for inward.
		/// </summary>
		private int m_intDirection;
		public int Direction
		{
			get{return m_intDirection;}
			set{m_intDirection = value;}
		}

		/// <summary>
		/// Each DirN/FileNameN pair becomes DirN + separator + FileNameN + ".csv" (Dir1 "C:\out"
		/// with FileName1 "seg" gives "C:\out\seg.csv"); pair 1 is the segment file, 2 the node
		/// file and 3 the link file.
		/// </summary>
		private string m_strDir1;
		public string Dir1 
		{
			get {return m_strDir1;}
			set {m_strDir1 = value;}
		}

		private string m_strFileName1;
		public string FileName1
		{
			get {return m_strFileName1;}
			set {m_strFileName1 = value;}
		}

		private string m_strDir2;
		public string Dir2
		{
			get {return m_strDir2;}
			set {m_strDir2 = value;}
		}

		private string m_strFileName2;
		public string FileName2
		{
			get {return m_strFileName2;}
			set{m_strFileName2 = value;}
		}

		private string m_strDir3;
		public string Dir3
		{
			get {return m_strDir3;}
			set {m_strDir3 = value;}
		}

		private string m_strFileName3;
		public string FileName3
		{
			get {return m_strFileName3;}
			set {m_strFileName3 = value;}
		}

		private bool m_blnOutput_Node;
		public bool Output_Node
		{
			get {return m_blnOutput_Node;}
			set {m_blnOutput_Node = value;}
		}

		private bool m_blnOutput_AccessPoint;
		public bool Output_AccessPoint
		{
			get {return m_blnOutput_AccessPoint;}
			set {m_blnOutput_AccessPoint = value;}
		}


		private bool m_blnOutput_NonAccessPoint;
		public bool Output_NonAccessPoint 
		{
			get {return m_blnOutput_NonAccessPoint;}
			set {m_blnOutput_NonAccessPoint = value;}
		}


		private bool m_blnOutput_BoundaryPoint;
		public bool Output_BoundaryPoint
		{
			get {return m_blnOutput_BoundaryPoint;}
			set {m_blnOutput_BoundaryPoint = value;}
		}

		public void SetNetworkLayerNameToComboBox(System.Windows.Forms.ComboBox cboBox)
		{
			// Only polyline layers are offered as network layers.
			cmmnArcMap.SetLayerNameToComboBox(cboBox, 
				ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPolyline, m_pMap);
		}

		public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
		{
			cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
		}

		public void SetFieldNameToComboBox(ComboBox cboBox, string strLayerName, int intFieldType)
		{
			cmmnArcMap.SetFieldNameToComboBox(cboBox, strLayerName, m_pMap, intFieldType);
		}

		public void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, string strLayerName)
		{
			cmmnArcMap.SetLogicalLengthFieldNameToComboBox(cboBox, strLayerName, m_pMap);
		}

		/// <summary>
		/// Returns true only after all three CSV files are written; every other path returns false.
		/// </summary>
		public bool Excecute()
		{
			// If the segment or node output already exists as a map layer, the method returns
			// false silently, before any progress bar or library object exists, so nothing needs
			// cleaning up.
			if (cmmnArcMap.IsExistsLayer(m_strDir1, m_strFileName1, m_pMap))
			{
				return false;
			}
			if (cmmnArcMap.IsExistsLayer(m_strDir2, m_strFileName2, m_pMap))
			{
                return false;
			}

			//プログレスバー
            IStatusBar sBar = m_pApp.StatusBar;
            IStepProgressor pStepPro = sBar.ProgressBar;
			pStepPro.Position = 0;

			// Created before the try block so that the finally block can dispose it on every exit
			// inside the try.
			SNAPLib.SNAPLib pTopology = new SNAPLib.SNAPLib(); 

			try
			{
                // Progress runs from 0 to 40 in steps of 10, and each stage below advances it by
                // one step.
                sBar.ShowProgressBar(Resources.MSG_204, 0, 40, 10, true);
                sBar.StepProgressBar();
                sBar.set_Message(0, Resources.MSG_205);
                // Both the boundary setup (network layer name, empty strings and zeros) and the
                // network setup must succeed before CheckNetwork is called; either failure returns
                // false.
                if (!cmmnArcMap.SetBoundary(m_strNetwork_Layer, "", "", 0, 0, m_pMap,
                    pTopology)) { return false; }
                if (!cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer, 
                    m_strNetwork_GroupNoField, m_strNetwork_LogicalLenFld, m_strDirectedField, 
                    m_intDirection, m_pMap, pTopology)) 
                { 
                    return false; }

				//Reclassify Network
				if (!pTopology.CheckNetwork())
				{
					DialogResult pDia = MessageBox.Show(Resources.MSG_99, "Warning",
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Exclamation);
					switch (pDia)
					{
						case DialogResult.Yes:
							pTopology.CheckNetwork_Continue();
							break;
						case DialogResult.No:
							pTopology.CheckNetwork_ClassifyNetwork();
							shpSegment c_shpSgt = new shpSegment(m_strDir1, m_strFileNameWarning, pTopology);
							if (!c_shpSgt.Create(clsmthDefValue.PointTypeForSegment.Location)) return false;
							sBar.StepProgressBar();
                            sBar.set_Message(0, Resources.MSG_206);
							c_shpSgt.AddLayer("AcsPntID",m_pMxDocument,
								SegmentRendererType.UniqueValueRenderer, false);
							pTopology.CheckNetwork_Abort();
							return false;
						case DialogResult.Cancel:
							pTopology.CheckNetwork_Abort();
							return false;
					}
				}

				//Output a csv file of segment
                sBar.StepProgressBar();
                sBar.set_Message(0, Resources.MSG_207);
				// Each output failure shows its own message and returns, so no later file is
				// written after a failed one.
				if (!pTopology.OutputSegment(m_strDir1 + System.IO.Path.DirectorySeparatorChar + m_strFileName1 + ".csv")) 
				{
					MessageBox.Show(Resources.MSG_100, "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//Output a csv file of node
                sBar.StepProgressBar();
                sBar.set_Message(0, Resources.MSG_208);
				if (!pTopology.OutputNode(m_strDir2 + System.IO.Path.DirectorySeparatorChar + m_strFileName2 + ".csv")) 
				{
					MessageBox.Show(Resources.MSG_101, "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

                // Output a csv file of segment's link information
                sBar.StepProgressBar();
                sBar.set_Message(0, Resources.MSG_251);
                if (!pTopology.OutputLink(m_strDir3 + System.IO.Path.DirectorySeparatorChar + m_strFileName3 + ".csv"))
                {
                    MessageBox.Show(Resources.MSG_250, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                sBar.StepProgressBar();
                sBar.set_Message(0, Resources.MSG_209);

				MessageBox.Show(Resources.MSG_102, "Information",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
                
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return false;
			}
			finally
			{
                // Runs on success, on early returns and after exceptions.
                sBar.HideProgressBar();
				pTopology.Dispose();
			}
		}
		#endregion

	}
}
