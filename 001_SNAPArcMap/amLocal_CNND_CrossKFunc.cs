/*
 * Holds the settings for a local analysis between a basic and a non-basic point layer on a line
 * network, and runs it through one SNAPLib instance. The constructor takes the ArcMap application
 * and caches its document and focus map. It then picks a caption, a bin or unit label and a graph
 * flag according to the DistanceMethodTypeForTwoLyr value, either LocalCNND or
 * LocalCrossKFunction. A form fills the properties, using the Set...ToComboBox helpers to list
 * layers and fields of the cached map, and then calls Excecute. Excecute loads boundary, network
 * and points in a fixed order, runs the chosen calculation and writes result files, showing
 * progress on ArcMap's status bar.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using SNAPLib;

namespace SNAP_ArcMap
{
	internal class amLocal_CNND_CrossKFunc : ILocal_CNND_CrossKFunc
	{
        /// <summary>
        /// Application, document and map are captured once in the constructor and reused by every
        /// later call.
        /// </summary>
        private ESRI.ArcGIS.Framework.IApplication m_pApp;
        private ESRI.ArcGIS.ArcMapUI.IMxDocument m_pMxDocument;
        private ESRI.ArcGIS.Carto.IMap m_pMap;

		/// <summary>
		/// Chooses both the captions set in the constructor and the branch taken in Excecute;
		/// Excecute returns false for any other value.
		/// </summary>
		private DistanceMethodTypeForTwoLyr m_DMType;

        private bool m_blnNetwork_3D;
        private string m_strNetwork_Layer;
        private string m_strNetwork_GroupNoField;
        private string m_strNetwork_LogicalLenFld;
		private string m_strDirectedField;
        /// <summary>
        /// Passed unchanged to SetNetwork, CalcShortestPath and the execute call, so one value
        /// governs the whole run.
        /// </summary>
        private int m_intDirection;

        /// <summary>
        /// Output paths are built as directory + file name + extension with no separator inserted,
        /// so each Dir value must already end with one. For example, "D:\work\" and "obs" give
        /// "D:\work\obs.csv".
        /// </summary>
        private string m_strDir1;
        private string m_strFileName1;
        private string m_strDir2;
        private string m_strFileName2;

        private bool m_blnOutput_Node;
        private bool m_blnOutput_AccessPoint;
        private bool m_blnOutput_NonAccessPoint;
        private bool m_blnOutput_BoundaryPoint;
        private string m_strBasicPoint_Layer;
		private string m_strBasicPoint_GroupNoField;
        /// <summary>
        /// Buffer distances are passed both to SetBoundary and to SetPoint for their own layer.
        /// </summary>
        private double m_dblBasicPoint_Buffer;
        private string m_strNonBasicPoint_Layer;
        private string m_strNonBasicPoint_GroupNoField;
        private double m_dblNonBasicPoint_Buffer;

		/// <summary>
		/// Simulation count, interval and upper/lower value go straight to the SNAPLib execute
		/// call.
		/// </summary>
		private int m_intSimulationCount;
		private double m_dblInterval;
		private double m_dblUpperLower;

		/// <summary>
		/// File name for the segment shapefile that is written into Dir1 when the user chooses No
		/// at the network check.
		/// </summary>
		private string m_strFileNameWarning = "WARNING";

		private string m_strFormCaption;
		private string m_strBinOrUnitCaption = "";

		private string m_strDir3;
		private string m_strFileName3;

		/// <summary>
		/// Not set in the constructor, so it stays false until FlgOutputLog is assigned; it is
		/// handed to SNAPLib only after the network check passes.
		/// </summary>
		private bool m_blnOutput_Log;

		/// <summary>
		/// Read-only to callers; it is true only for LocalCrossKFunction.
		/// </summary>
		private bool m_blnGraphEnable;

        /// <summary>
        /// The application's Document must be an IMxDocument, or the cast on the next line throws.
        /// Every field is reset so that no setting from an earlier use carries over.
        /// </summary>
        public amLocal_CNND_CrossKFunc(ESRI.ArcGIS.Framework.IApplication pApp, DistanceMethodTypeForTwoLyr dmtyp)
		{
			m_pApp = pApp;
            m_pMxDocument = (ESRI.ArcGIS.ArcMapUI.IMxDocument)m_pApp.Document;
            // The map is taken once; later layer lookups use this map even if the focus map
            // changes afterwards.
            m_pMap = m_pMxDocument.ActiveView.FocusMap;

            m_DMType = dmtyp;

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

            m_blnOutput_Node = false;
            m_blnOutput_AccessPoint = false;
            m_blnOutput_NonAccessPoint = false;
            m_blnOutput_BoundaryPoint = false;
			m_strBasicPoint_Layer = "";
			m_strBasicPoint_GroupNoField = "";
            m_dblBasicPoint_Buffer = 0;
            m_strNonBasicPoint_Layer = "";
            m_strNonBasicPoint_GroupNoField = "";
            m_dblNonBasicPoint_Buffer = 0;

			m_intSimulationCount = 0;
			m_dblInterval = 0;
			m_dblUpperLower = 0;

            // For any other method type the form caption stays null, the bin caption stays empty
            // and graphs stay disabled.
            switch (dmtyp)
            {
                case DistanceMethodTypeForTwoLyr.LocalCNND:
                    m_strFormCaption = SNAP_ArcMap.Properties.Resources.CMD_LocalNCNND_NAME;
                    m_strBinOrUnitCaption = "Bin width";
					m_blnGraphEnable = false;
                    break;
                case DistanceMethodTypeForTwoLyr.LocalCrossKFunction:
                    m_strFormCaption = SNAP_ArcMap.Properties.Resources.CMD_LocalNCKF_NAME;
                    m_strBinOrUnitCaption = "Unit interval";
					m_blnGraphEnable = true;
                    break;
            }

			m_strDir3 = "";
            m_strFileName3 = "";
        }

        /// <summary>
        /// Has no body; the SNAPLib instance used for a run is created and disposed inside
        /// Excecute.
        /// </summary>
        public void Dispose()
        {
        }

        #region Get/Set

        public bool Network_3D{
            get {
                return m_blnNetwork_3D;
            }
            set {
                m_blnNetwork_3D = value;
            }
        }

        public string Network_Layer
        {
            get
			{
                return m_strNetwork_Layer;
			}
            set
			{
                m_strNetwork_Layer = value;
			}
        }

        public string Network_GroupNoField
        {
            get
            {
                return m_strNetwork_GroupNoField;
            }
            set
            {
                m_strNetwork_GroupNoField = value;
            }
        }

        public string Network_LogicalLengthField
        {
            get
            {
                return m_strNetwork_LogicalLenFld;
            }
            set
            {
                m_strNetwork_LogicalLenFld = value;
            }
        }

        public string DirectedField
        {
            get
            {
                return m_strDirectedField;
            }
            set
            {
                m_strDirectedField = value;
            }
        }

        /// <summary>
        /// Direction code shared by network setup, shortest-path calculation and the analysis call
        /// in Excecute.
        /// </summary>
        public int Direction
        {
            get
            {
                return m_intDirection;
            }
            set
            {
                m_intDirection = value;
            }
        }

        public string Dir1
        {
            get
            {
                return m_strDir1;
            }
            set
            {
                m_strDir1 = value;
            }
        }

        public string FileName1
        {
            get
            {
                return m_strFileName1;
            }
            set
            {
                m_strFileName1 = value;
            }
        }

        public string Dir2
        {
            get
            {
                return m_strDir2;
            }
            set
            {
                m_strDir2 = value;
            }
        }

        public string FileName2
        {
            get
            {
                return m_strFileName2;
            }
            set
            {
                m_strFileName2 = value;
            }
        }

        #endregion

        public bool Output_Node
        {
            get
            {
                return m_blnOutput_Node;
            }
            set
            {
                m_blnOutput_Node = value;
            }
        }

        public bool Output_AccessPoint
        {
            get
            {
                return m_blnOutput_AccessPoint;
            }
            set
            {
                m_blnOutput_AccessPoint = value;
            }
        }

        public bool Output_NonAccessPoint
        {
            get
            {
                return m_blnOutput_NonAccessPoint;
            }
            set
            {
                m_blnOutput_NonAccessPoint = value;
            }
        }

        public bool Output_BoundaryPoint
        {
            get
            {
                return m_blnOutput_BoundaryPoint;
            }
            set
            {
                m_blnOutput_BoundaryPoint = value;
            }
        }

        public string BasicPoint_Layer
        {
            get
            {
                return m_strBasicPoint_Layer;
            }
            set
            {
                m_strBasicPoint_Layer = value;
            }
        }

        public string BasicPoint_GroupNoField
        {
            get
            {
                return m_strBasicPoint_GroupNoField;
            }
            set
            {
                m_strBasicPoint_GroupNoField = value;
            }
        }

        public double BasicPoint_Buffer
        {
            get
            {
                return m_dblBasicPoint_Buffer;
            }
            set
            {
                m_dblBasicPoint_Buffer = value;
            }
        }

        /// <summary>
        /// There is no setter; the value is fixed by the method type given to the constructor.
        /// </summary>
        public bool GraphEnable
        {
            get
            {
                return m_blnGraphEnable;
            }
        }

        public string NonBasicPoint_Layer
        {
            get
            {
                return m_strNonBasicPoint_Layer;
            }
            set
            {
                m_strNonBasicPoint_Layer = value;
            }
        }

        public string NonBasicPoint_GroupNoField
        {
            get
            {
                return m_strNonBasicPoint_GroupNoField;
            }
            set
            {
                m_strNonBasicPoint_GroupNoField = value;
            }
        }

        public double NonBasicPoint_Buffer
        {
            get
            {
                return m_dblNonBasicPoint_Buffer;
            }
            set
            {
                m_dblNonBasicPoint_Buffer = value;
            }
        }

        public int SimulationCount
        {
            get
            {
                return m_intSimulationCount;
            }
            set
            {
                m_intSimulationCount = value;
            }
        }

        public double Interval
        {
            get
            {
                return m_dblInterval;
            }
            set
            {
                m_dblInterval = value;
            }
        }

        public double UpperLower
        {
            get
            {
                return m_dblUpperLower;
            }
            set
            {
                m_dblUpperLower = value;
            }
        }

        public string FormCaption
        {
            get
            {
                return m_strFormCaption;
            }
            set
            {
                m_strFormCaption = value;
            }
        }

        public string BinOrUnitCaption
        {
            get
            {
                return m_strBinOrUnitCaption;
            }
            set
            {
                m_strBinOrUnitCaption = value;
            }
        }

        public string Dir3
        {
            get
            {
                return m_strDir3;
            }
            set
            {
                m_strDir3 = value;
            }
        }

        public string FileName3
        {
            get
            {
                return m_strFileName3;
            }
            set
            {
                m_strFileName3 = value;
            }
        }

		public bool FlgOutputLog
		{
			get
			{
				return m_blnOutput_Log;
			}
			set
			{
				m_blnOutput_Log = value;
			}
		}

		/// <summary>
		/// Lists only polyline layers of the cached map as network candidates.
		/// </summary>
		public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
		{
			cmmnArcMap.SetLayerNameToComboBox(cboBox, ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPolyline, m_pMap);
		}

        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
		{
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
		}

        /// <summary>
        /// Lists only point layers of the cached map, used for both the basic and the non-basic
        /// layer.
        /// </summary>
        public void SetPointLayerNameToComboBox(ComboBox cboBox)
		{
			cmmnArcMap.SetLayerNameToComboBox(cboBox, ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint, m_pMap);
		}

        /// <summary>
        /// intFieldType is forwarded unchanged to filter the fields that are offered.
        /// </summary>
        public void SetFieldNameToComboBox(ComboBox cboBox, string strLayerName, int intFieldType)
		{
			cmmnArcMap.SetFieldNameToComboBox(cboBox, strLayerName, m_pMap, intFieldType);
		}

        public void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, string strLayerName)
		{
			cmmnArcMap.SetLogicalLengthFieldNameToComboBox(cboBox, strLayerName, m_pMap);
		}

        /// <summary>
        /// Runs the analysis and returns true only when every step succeeds. Each step depends on
        /// the state the earlier steps left in the shared SNAPLib instance: boundary, network,
        /// check, index, basic points and then the method-specific work. Any failing step returns
        /// false at once. The finally block hides the progress bar and disposes SNAPLib however the
        /// method ends.
        /// </summary>
        public virtual bool Excecute()
        {
            ESRI.ArcGIS.esriSystem.IStatusBar pSBar = m_pApp.StatusBar;
            ESRI.ArcGIS.esriSystem.IStepProgressor pStepPro = pSBar.ProgressBar;
            // Resets the bar so that a previous run's position does not show.
            pStepPro.Position = 0;
            SNAPLib.SNAPLib pSNAPLib = new SNAPLib.SNAPLib();
            
            try
            {
                // The range is 0 to 90 with a step of 10, so each StepProgressBar call fills a
                // ninth of the bar. The LocalCNND path steps eight times before the final message.
                pSBar.ShowProgressBar(SNAP_ArcMap.Properties.Resources.MSG_163, 0, 90, 10, true);
                pSBar.StepProgressBar();

                pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_164);
                // The boundary is set from the network layer and both point layers before the
                // network itself is loaded. A false result ends the run without a message at this
                // level.
                if (!cmmnArcMap.SetBoundary(m_strNetwork_Layer, m_strBasicPoint_Layer, m_strNonBasicPoint_Layer, m_dblBasicPoint_Buffer, m_dblNonBasicPoint_Buffer, m_pMap, pSNAPLib)) return false;

                if (!cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer, m_strNetwork_GroupNoField , m_strNetwork_LogicalLenFld, m_strDirectedField, m_intDirection, m_pMap, pSNAPLib)) return false;

                // If the network check fails, the user gets three choices. Yes continues with the
                // network as it is. No classifies the network, saves and shows the segments for
                // inspection, then aborts. Cancel aborts without output.
                if (!pSNAPLib.CheckNetwork())
                {
                    DialogResult dlgRes = System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_75, "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    switch (dlgRes)
                    {
                        case DialogResult.Yes:
                            pSNAPLib.CheckNetwork_Continue();
                            break;
                        case DialogResult.No:
                            pSNAPLib.CheckNetwork_ClassifyNetwork();
                            
                            // The segment shapefile goes into Dir1 under the fixed name from
                            // m_strFileNameWarning, not under the user's file name.
                            shpSegment pShpSegment = new shpSegment(m_strDir1, m_strFileNameWarning, pSNAPLib);
                            if (!pShpSegment.Create(0)) return false;

                            pSBar.StepProgressBar();
                            pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_165);
                            // The added layer uses a unique-value renderer on the AcsPntID field.
                            pShpSegment.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);
                            
                            pSNAPLib.CheckNetwork_Abort();

                            return false;
                        case DialogResult.Cancel:
                            pSNAPLib.CheckNetwork_Abort();
                            return false;
                    }
                }

				// Logging is switched on or off only after the network has been accepted and
				// before the index is built.
				pSNAPLib.SetOutputLog(m_blnOutput_Log);
                
                pSBar.StepProgressBar();
                pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_166);
                // The index must exist before any point layer is loaded, so a failure here stops
                // the run with an error message.
                if (!pSNAPLib.CreateIndex())
                {
                    System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_76, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Both method types load basic points as type 0 and non-basic points as type 1. An
                // unknown type returns before any points are loaded.
                int intType_Basic = 0, intType_NonBasic = 0;
                switch (m_DMType)
                {
                    case DistanceMethodTypeForTwoLyr.LocalCNND:
                        intType_Basic = 0;
                        intType_NonBasic = 1;
                        break;
                    case DistanceMethodTypeForTwoLyr.LocalCrossKFunction:
                        intType_Basic = 0;
                        intType_NonBasic = 1;
                        break;
                    default:
                        return false;
                }

                pSBar.StepProgressBar();
                pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_167);
                // Basic points are always loaded first, before the branch for the method type.
                if (!cmmnArcMap.SetPoint(m_strBasicPoint_Layer, m_strBasicPoint_GroupNoField, m_dblBasicPoint_Buffer, m_pMap, pSNAPLib, intType_Basic, null)) return false;

                switch (m_DMType)
                {
                    case DistanceMethodTypeForTwoLyr.LocalCNND:
                        // For LocalCNND, dividing and the shortest-path calculation run while only
                        // the basic points are loaded; the non-basic points are added afterwards.
                        if (!pSNAPLib.Devide())
                        {
                            System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_117, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
				
                        if (!pSNAPLib.CalcShortestPath(m_intDirection, -1, true))
                        {
                            System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_118, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        pSBar.StepProgressBar();
                        pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_168);
                        if (!cmmnArcMap.SetPoint(m_strNonBasicPoint_Layer, m_strNonBasicPoint_GroupNoField, m_dblNonBasicPoint_Buffer , m_pMap, pSNAPLib, intType_NonBasic, null)) return false;

                        // Delegates bound to SNAPLib methods; calling a delegate calls that method
                        // on the same instance.
                        Execute Invoke1;
                        Output Invoke2, Invoke3;
                        
                        Invoke1 = new Execute(pSNAPLib.ExecuteLocalCNND);
                        Invoke2 = new Output(pSNAPLib.OutputLocalCNNDObservedValue);
                        Invoke3 = new Output(pSNAPLib.OutputLocalCNNDExpectedValue);

                        pSBar.StepProgressBar();
                        pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_242);
                        // Uses the simulation count, interval and upper/lower value that the form
                        // set.
                        if (!Invoke1(m_intDirection, m_intSimulationCount, m_dblInterval, m_dblUpperLower))
                        {
                            System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_243, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        pSBar.StepProgressBar();
                        pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_169);
                        // Observed values go to Dir1 + FileName1 + ".csv" and expected values to
                        // Dir2 + FileName2 + ".csv".
                        if (!Invoke2(m_strDir1 + m_strFileName1 + ".csv"))
                        {
                            System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_77, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }

                        pSBar.StepProgressBar();
                        pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_170);
                        if (!Invoke3(m_strDir2 + m_strFileName2 + ".csv"))
                        {
                            System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_78, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        break;

                    // For LocalCrossKFunction there is no divide or shortest-path step; the
                    // non-basic points are loaded directly after the basic points.
                    case DistanceMethodTypeForTwoLyr.LocalCrossKFunction:
                        pSBar.StepProgressBar();
                        pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_168);

                        if (!cmmnArcMap.SetPoint(m_strNonBasicPoint_Layer, m_strNonBasicPoint_GroupNoField, m_dblNonBasicPoint_Buffer, m_pMap, pSNAPLib, intType_NonBasic, null)) return false;

                        Execute2 Invoke21;
                        Output Invoke22, Invoke23, Invoke24;

                        Invoke21 = new Execute2(pSNAPLib.ExecuteLocalCKF);
                        Invoke22 = new Output(pSNAPLib.OutputLocalCKFObservedValue);
                        Invoke23 = new Output(pSNAPLib.OutputLocalCKFExpectedValue);
                        Invoke24 = new Output(pSNAPLib.OutputLocalCKFRGraphics);

                        pSBar.StepProgressBar();
                        pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_242);
                        // A single call receives all three output paths: two .csv files and an .R
                        // file built from Dir3 and FileName3.
                        if (!Invoke21(m_intDirection, m_intSimulationCount, m_dblInterval, m_dblUpperLower, m_strDir1 + m_strFileName1 + ".csv", m_strDir2 + m_strFileName2 + ".csv", m_strDir3 + m_strFileName3 + ".R"))
                        {
                            System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_243, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        break;
                    default:
                        return false;
                }

                // The completion message is shown only after every step of the chosen branch has
                // succeeded.
                pSBar.StepProgressBar();
                pSBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_172);
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_80, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the steps is shown by its message text, and the run returns
                // false.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                pSNAPLib.Dispose();
                return false;
            }
            finally
            {
                // Runs on every exit, including each early return of false, so the status bar
                // never keeps a visible progress bar.
                pSBar.HideProgressBar();
                pSNAPLib.Dispose();
            }
        }

		/// <summary>
		/// Signatures match the SNAPLib methods they wrap. Execute2 takes the three output file
		/// paths in addition to the four analysis parameters.
		/// </summary>
		private delegate bool Execute(int intDirection, int intSimulationCount, double dblInterval, double dblUpperLower);
		private delegate bool Execute2(int intDirection, int intSimulationCount, double dblInterval, double dblUpperLower, string charFilePath1, string charFilePath2, string charFilePath3);
		private delegate bool Output(string strFilePath);
	}
}
