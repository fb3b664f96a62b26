/*
 * Collects the settings for a two-layer network point analysis (CNND, cross K function or V cross
 * K function) and runs it through SNAPLib. The form first fills its controls through the combo-box
 * helpers, which read layers and fields from the map, and then sets the properties. Those
 * properties are plain fields with no checks. Excecute builds a new library object and feeds it
 * the boundary, network and both point layers in a fixed order. It then runs the chosen
 * calculation through delegates, writes an observed-value CSV, an expected-value CSV and an R
 * script, and finally hides the progress bar and disposes the library.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

//2010/04/05
namespace SNAP_ArcMap
{
    using SNAPLib = global::SNAPLib.SNAPLib;
    /// <summary>
    /// Besides IDisposable, the interfaces are met by the pass-through properties and the combo-box
    /// helpers below, and ICNND_CrossKFunc also by Excecute; the object holds only settings between
    /// calls, and each run builds its own library state.
    /// </summary>
    internal class amCNND_CrossKFunc : ICNND_CrossKFunc, INonBasicPoint, IBasicPoint, INetwork, IDisposable
    {
        #region Fields

        #region Field related to Form's Properties

        /// <summary>
        /// These three are set once in the constructor and never reassigned, so every layer lookup
        /// uses the map that had focus when this object was created.
        /// </summary>
        IApplication m_pApp;
        IMxDocument m_pMxDocument;
        IMap m_pMap;

        /// <summary>
        /// Chosen at construction. It sets the captions, the point type codes passed to SetPoint
        /// and which library Execute/Output routines Excecute binds.
        /// </summary>
        DistanceMethodTypeForTwoLyr m_DMType;

        bool m_blnNetwork_3D;
        string m_strNetwork_Layer;
        string m_strNetwork_GroupNoField;
        string m_strNetwork_LogicalLenFld;
        string m_strDirectedField;
        /// <summary>
        /// Passed both to cmmnArcMap.SetNetwork and, as the first argument, to the bound execute
        /// routine.
        /// </summary>
        int m_intDirection;
        /// <summary>
        /// Each Dir/FileName pair is joined by plain concatenation with an extension and no
        /// separator, so a directory string must already end with its separator.
        /// </summary>
        string m_strDir1;
        string m_strFileName1;
        string m_strDir2;
        string m_strFileName2;
        bool m_blnOutput_Node;
        bool m_blnOutput_AccessPoint;
        bool m_blnOutput_NonAccessPoint;
        bool m_blnOutput_BoundaryPoint;

        string m_strBasicPoint_Layer;
        string m_strBasicPoint_GroupNoField;
        /// <summary>
        /// Each buffer is used twice: once for the boundary in SetBoundary and once when that point
        /// layer is loaded in SetPoint.
        /// </summary>
        double m_dblBasicPoint_Buffer;

        string m_strNonBasicPoint_Layer;
        string m_strNonBasicPoint_GroupNoField;
        double m_dblNonBasicPoint_Buffer;

        /// <summary>
        /// These three values go unchanged to the execute delegate, after the direction argument.
        /// </summary>
        int m_intSimulationCount;
        double m_dblInterval;
        double m_dblUpperLower;

        string m_strFormCaption;

        //Inserted from here 2015/09/03
        string m_strDir3;
        string m_strFileName3;
        //Inserted until here 2015/09/03

        string m_strFileNameWarning = "WARNING";
        string m_strBinOrUnitCaption = "";

        /// <summary>
        /// Forwarded to SNAPLib.SetOutputLog after the network check and before CreateIndex.
        /// </summary>
        bool m_blnOutput_Log = false;

        //# Inserted from here 2019/04/02
        bool m_blnGraphEnable = true;
        //# Inserted until here 2019/04/02

        #endregion

        #endregion

        #region Constructors

        public amCNND_CrossKFunc(
            IApplication pApp,
            DistanceMethodTypeForTwoLyr dmtyp
            )
        {
            this.m_pApp = pApp;
            this.m_pMxDocument = (IMxDocument)(this.m_pApp.Document);
            this.m_pMap = this.m_pMxDocument.ActiveView.FocusMap;

            this.m_DMType = dmtyp;

            this.m_blnNetwork_3D = false;
            this.m_strNetwork_Layer = "";
            this.m_strNetwork_GroupNoField = "";
            this.m_strNetwork_LogicalLenFld = "";
            this.m_strDirectedField = "";
            this.m_intDirection = 0;
            this.m_strDir1 = "";
            this.m_strFileName1 = "";
            this.m_strDir2 = "";
            this.m_strFileName2 = "";
            this.m_blnOutput_Node = false;
            this.m_blnOutput_AccessPoint = false;
            this.m_blnOutput_NonAccessPoint = false;
            this.m_blnOutput_BoundaryPoint = false;

            this.m_strBasicPoint_Layer = "";
            this.m_strBasicPoint_GroupNoField = "";
            this.m_dblBasicPoint_Buffer = 0;

            this.m_strNonBasicPoint_Layer = "";
            this.m_strNonBasicPoint_GroupNoField = "";
            this.m_dblNonBasicPoint_Buffer = 0;

            this.m_intSimulationCount = 0;
            this.m_dblInterval = 0;
            this.m_dblUpperLower = 0;

            //Changed from here 2015/09/03
            switch (dmtyp)
            {
                // No default case: if dmtyp is none of these three values, m_strFormCaption stays
                // null and m_strBinOrUnitCaption keeps its empty initializer.
                case DistanceMethodTypeForTwoLyr.CNND:
                    this.m_strFormCaption = Properties.Resources.CMD_NCNND_NAME;
                    // CNND labels the interval as a bin width and both K function variants label
                    // it as a unit interval. Only the caption differs here; the same field is used
                    // either way.
                    this.m_strBinOrUnitCaption = "Bin width";
                    break;
                case DistanceMethodTypeForTwoLyr.CrossKFunction:
                    this.m_strFormCaption = Properties.Resources.CMD_NCKF_NAME;
                    this.m_strBinOrUnitCaption = "Unit interval";
                    break;
                case DistanceMethodTypeForTwoLyr.VCrossKFunction:
                    this.m_strFormCaption = Properties.Resources.CMD_NVCKF_NAME;
                    this.m_strBinOrUnitCaption = "Unit interval";
                    break;
            }
            this.m_strDir3 = "";
            this.m_strFileName3 = "";
            //Changed until here 2015/09/02

        }

        /// <summary>
        /// Empty because this class holds no disposable resources itself. The SNAPLib instance is
        /// disposed in Excecute's finally block.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region IForm Propertiesの実装

        #region Network

        /// <summary>
        /// Like the other form properties, this is a plain field accessor with no validation; empty
        /// or invalid values only surface when Excecute passes them to the helpers.
        /// </summary>
        public bool Network_3D
        {
            get { return m_blnNetwork_3D; }
            set { m_blnNetwork_3D = value; }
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
            get { return m_strNetwork_GroupNoField; }
            set { m_strNetwork_GroupNoField = value; }
        }

        public string Network_LogicalLengthField
        {
            get { return m_strNetwork_LogicalLenFld; }
            set { m_strNetwork_LogicalLenFld = value; }
        }

        public string DirectedField
        {
            get { return m_strDirectedField; }
            set { m_strDirectedField = value; }
        }

        public int Direction
        {
            get { return m_intDirection; }
            set { m_intDirection = value; }
        }

        public string Dir1
        {
            get { return m_strDir1; }
            set { m_strDir1 = value; }
        }

        public string FileName1
        {
            get { return m_strFileName1; }
            set { m_strFileName1 = value; }
        }

        public string Dir2
        {
            get { return m_strDir2; }
            set { m_strDir2 = value; }
        }

        public string FileName2
        {
            get { return m_strFileName2; }
            set { m_strFileName2 = value; }
        }

        public bool Output_Node 
        {
            get { return m_blnOutput_Node; }
            set { m_blnOutput_Node = value; }
        }

        public bool Output_AccessPoint
        {
            get { return m_blnOutput_AccessPoint; }
            set { m_blnOutput_AccessPoint = value; }
        }

        public bool Output_NonAccessPoint
        {
            get { return m_blnOutput_NonAccessPoint; }
            set { m_blnOutput_NonAccessPoint = value; }
        }

        public bool Output_BoundaryPoint
        {
            get { return m_blnOutput_BoundaryPoint; }
            set { m_blnOutput_BoundaryPoint = value; }
        }

        #endregion

        #region BasicPoint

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
            get { return m_strBasicPoint_GroupNoField; }
            set { m_strBasicPoint_GroupNoField = value; }
        }

        public double BasicPoint_Buffer
        {
            get { return m_dblBasicPoint_Buffer; }
            set { m_dblBasicPoint_Buffer = value; }
        }

        #endregion

        #region NonBasicPoint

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
            get { return m_strNonBasicPoint_GroupNoField; }
            set { m_strNonBasicPoint_GroupNoField = value; }
        }

        public double NonBasicPoint_Buffer
        {
            get { return m_dblNonBasicPoint_Buffer; }
            set { m_dblNonBasicPoint_Buffer = value; }
        }

        #endregion

        #region Simulation

        public int SimulationCount
        {
            get { return m_intSimulationCount; }
            set { m_intSimulationCount = value; }
        }

        #endregion

        #region Graph

        public double Interval
        {
            get { return m_dblInterval; }
            set { m_dblInterval = value; }
        }

        public double UpperLower
        {
            get { return m_dblUpperLower; }
            set { m_dblUpperLower = value; }
        }

        #endregion

        #region Form

        public string FormCaption
        {
            get { return m_strFormCaption; }
            set { m_strFormCaption = value; }
        }

        public string Dir3
        {
            get { return m_strDir3; }
            set { m_strDir3 = value; }
        }

        public string BinOrUnitCaption
        {
            get { return m_strBinOrUnitCaption; }
            set { m_strBinOrUnitCaption = value; }
        }

        public string FileName3
        {
            get { return m_strFileName3; }
            set { m_strFileName3 = value; }
        }

        //# Inserted from here 2019/04/02
        public bool GraphEnable
        {
            // Read-only, and this class never assigns the field after its initializer, so it
            // always returns true here.
            get { return m_blnGraphEnable; }
        }
        //# Inserted until here 2019/04/02

        public bool FlgOutputLog
        {
            get { return m_blnOutput_Log; }
            set { m_blnOutput_Log = value; }
        }

        #endregion

        #region From amForm

        public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
        {
            // Lists only polyline layers, so the network combo offers line layers from the stored
            // map.
            cmmnArcMap.SetLayerNameToComboBox(
                cboBox, esriGeometryType.esriGeometryPolyline, this.m_pMap);
        }

        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
        {
            // Delegates to cmmnArcMap using the stored map to find the layer by name.
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, this.m_pMap);
        }

        public void SetPointLayerNameToComboBox(ComboBox cboBox)
        {
            // The point-layer counterpart of SetNetworkLayerNameToComboBox, filtered to point
            // geometry.
            cmmnArcMap.SetLayerNameToComboBox(
                cboBox, esriGeometryType.esriGeometryPoint, this.m_pMap);
        }

        public void SetFieldNameToComboBox(ComboBox cboBox, string strLayerName, int intFieldType)
        {
            // intFieldType is passed through unchanged to cmmnArcMap, which decides which fields
            // qualify.
            cmmnArcMap.SetFieldNameToComboBox(
                cboBox, strLayerName, this.m_pMap, intFieldType);
        }

        public void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, string strLayerName)
        {
            cmmnArcMap.SetLogicalLengthFieldNameToComboBox(
                cboBox, strLayerName, this.m_pMap);
        }

        #endregion

        #endregion

        #region IMethods の実装
        /// <summary>
        /// Returns true only when every stage succeeds and all three output files are written. Each
        /// failure either shows its own message or leaves any message to the helper, then returns
        /// false.
        /// </summary>
        public virtual bool Excecute()
        {
            IStatusBar pStatusBar;
            IStepProgressor pStepProgressor;

            pStatusBar = m_pApp.StatusBar;
            pStepProgressor = pStatusBar.ProgressBar;
            // Resets the bar so a previous run's position does not carry over into this one.
            pStepProgressor.Position = 0;

            SNAPLib clsLib;
            // A new library per run, so no network or point data is left over from earlier runs;
            // the finally block disposes it on every exit path, including early returns.
            clsLib = new SNAPLib();

            try
            {
                // Range 0 to 90 with step 10. The normal path calls StepProgressBar nine times
                // (boundary, index, basic points, non-basic points, execute, three outputs,
                // finish), so the bar ends exactly at 90.
                pStatusBar.ShowProgressBar(Properties.Resources.MSG_163, 0, 90, 10, true);

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_164);
                // Loads the analysis boundary from the network layer and both point layers with
                // their buffers. This must run before the network and points are loaded into the
                // same library object.
                if (!cmmnArcMap.SetBoundary(
                    m_strNetwork_Layer, m_strBasicPoint_Layer, m_strNonBasicPoint_Layer,
                    m_dblBasicPoint_Buffer, m_dblNonBasicPoint_Buffer,
                    m_pMap, clsLib))
                { return false; }

                // Group, logical length and direction settings are read through the properties. A
                // false result ends the run before the network check.
                if (!cmmnArcMap.SetNetwork(
                    m_blnNetwork_3D, m_strNetwork_Layer,
                    this.Network_GroupNoField, this.Network_LogicalLengthField,
                    this.DirectedField, this.Direction, this.m_pMap, clsLib))
                { return false; }

                // When the check fails, the user chooses: Yes continues with the network as it is;
                // No writes and shows the offending segments, then aborts; Cancel aborts straight
                // away.
                if (!clsLib.CheckNetwork())
                {
                    DialogResult dr = MessageBox.Show(
                        Properties.Resources.MSG_75,
                        "Warning",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Exclamation);
                    switch (dr)
                    {
                        case DialogResult.Yes:
                            // After this call, execution falls through to the log setting and
                            // index creation as if the check had passed.
                            clsLib.CheckNetwork_Continue();
                            break;
                        case DialogResult.No:
                            clsLib.CheckNetwork_ClassifyNetwork();
                            // The segment shapefile goes to m_strDir1 under the fixed WARNING
                            // name, after the network has been classified on the line above.
                            shpSegment clsSegment = new shpSegment(m_strDir1, m_strFileNameWarning, clsLib);
                            if (!clsSegment.Create(0))
                            { return false; }
                            pStatusBar.StepProgressBar();
                            pStatusBar.set_Message(0, Properties.Resources.MSG_165);
                            // Adds the written segments to the document, drawn with a unique value
                            // renderer keyed on the AcsPntID field so the user can inspect them.
                            clsSegment.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);
                            clsLib.CheckNetwork_Abort();
                            return false;
                        case DialogResult.Cancel:
                            clsLib.CheckNetwork_Abort();
                            return false;
                    }
                }

                //Inserted from here 2017/03/06
                //For log-output
                clsLib.SetOutputLog(m_blnOutput_Log);
                //Inserted until here 2017/03/06

                pStatusBar.StepProgressBar();
                // Index creation runs after both the network and the log flag are set. A failure
                // shows MSG_76 and stops before any points are loaded.
                pStatusBar.set_Message(0, Properties.Resources.MSG_166);
                if (!clsLib.CreateIndex())
                {
                    MessageBox.Show(Properties.Resources.MSG_76,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }

                int intType_Basic;
                int intType_NonBasic;

                // Sets the type codes given to SetPoint: CNND loads the basic layer as 1 and the
                // non-basic layer as 0, and both K function variants reverse this to 0 and 1. Any
                // other method value ends the run here.
                switch (m_DMType)
                {
                    case DistanceMethodTypeForTwoLyr.CNND:
                        intType_Basic = 1;
                        intType_NonBasic = 0;
                        break;
                    case DistanceMethodTypeForTwoLyr.CrossKFunction:
                        intType_Basic = 0;
                        intType_NonBasic = 1;
                        break;
                    case DistanceMethodTypeForTwoLyr.VCrossKFunction:
                        intType_Basic = 0;
                        intType_NonBasic = 1;
                        break;
                    default:
                        return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_167);
                // The basic layer is loaded before the non-basic layer. Both calls pass null as
                // their last argument.
                if (!cmmnArcMap.SetPoint(m_strBasicPoint_Layer,
                    m_strBasicPoint_GroupNoField, m_dblBasicPoint_Buffer,
                    this.m_pMap, clsLib, intType_Basic, null))
                { return false; }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_168);
                if (!cmmnArcMap.SetPoint(m_strNonBasicPoint_Layer,
                    m_strNonBasicPoint_GroupNoField, m_dblNonBasicPoint_Buffer,
                    this.m_pMap, clsLib, intType_NonBasic, null))
                { return false; }

                // Binding the library routines to delegates lets the single run-and-write sequence
                // below serve all three methods.
                Execute pExecute;
                Output pOutput_ObservedValue;
                Output pOutput_ExpectedValue;
                Output pOutput_RGraphics;
                switch (m_DMType)
                {
                    case DistanceMethodTypeForTwoLyr.CNND:
                        pExecute = new Execute(clsLib.ExecuteCNND);
                        pOutput_ObservedValue = new Output(clsLib.OutputCNNDObservedValue);
                        pOutput_ExpectedValue = new Output(clsLib.OutputCNNDExpectedValue);
                        pOutput_RGraphics = new Output(clsLib.OutputCNNDRGraphics);
                        break;
                    case DistanceMethodTypeForTwoLyr.CrossKFunction:
                        pExecute = new Execute(clsLib.ExecuteCKF);
                        pOutput_ObservedValue = new Output(clsLib.OutputCKFObservedValue);
                        pOutput_ExpectedValue = new Output(clsLib.OutputCKFExpectedValue);
                        pOutput_RGraphics = new Output(clsLib.OutputCKFRGraphics);
                        break;
                    case DistanceMethodTypeForTwoLyr.VCrossKFunction:
                        pExecute = new Execute(clsLib.ExecuteVCKF);
                        pOutput_ObservedValue = new Output(clsLib.OutputVCKFObservedValue);
                        pOutput_ExpectedValue = new Output(clsLib.OutputVCKFExpectedValue);
                        pOutput_RGraphics = new Output(clsLib.OutputVCKFRGraphics);
                        break;
                    default:
                        return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_242);
                // For example, with 99 simulations the bound routine gets the direction, 99, the
                // interval and the upper/lower value; a false result shows MSG_243 and no files
                // are written.
                if (!pExecute(this.m_intDirection, this.m_intSimulationCount, this.m_dblInterval, this.m_dblUpperLower))
                {
                    MessageBox.Show(Properties.Resources.MSG_243,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_169);
                // The path is built as Dir1 + FileName1 + ".csv"; for example "out\" + "obs" gives
                // "out\obs.csv". The expected-value and R files are not written if this step
                // fails.
                if (!pOutput_ObservedValue(
                    this.m_strDir1 + this.m_strFileName1 + ".csv"))
                {
                    MessageBox.Show(Properties.Resources.MSG_77,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_170);
                // Written only after the observed values succeed, to its own Dir2/FileName2 path.
                if (!pOutput_ExpectedValue(
                    this.m_strDir2 + this.m_strFileName2 + ".csv"))
                {
                    MessageBox.Show(Properties.Resources.MSG_78,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_171);
                // The third output is an R script rather than a CSV, so its path gets the ".R"
                // extension.
                if (!pOutput_RGraphics(
                    this.m_strDir3 + this.m_strFileName3 + ".R"))
                {
                    MessageBox.Show(Properties.Resources.MSG_79,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }

                // This ninth step brings the bar to its maximum of 90 before the completion
                // message.
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_172);
                MessageBox.Show(Properties.Resources.MSG_80,
                    "Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return true;

            }
            catch (Exception ex)
            {
                // Any exception from the library or the ArcGIS calls is reported by its message
                // alone, and the run returns false.
                MessageBox.Show(ex.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }
            finally
            {
                // Runs on every return path, so the bar never stays visible and the library is
                // released even after an early return or an exception.
                pStatusBar.HideProgressBar();
                clsLib.Dispose();
            }

        }


        /// <summary>
        /// Matches the ExecuteCNND/ExecuteCKF/ExecuteVCKF signatures: direction, simulation count,
        /// interval and upper/lower value, returning success.
        /// </summary>
        delegate bool Execute(int intDirection, int intSimulationCount,
            double dblInterval, double dblUpperLower);

        /// <summary>
        /// Shared by all nine output routines. Each takes a full file path and returns whether it
        /// was written.
        /// </summary>
        delegate bool Output(string strFilePath);

        #endregion

    }


}
