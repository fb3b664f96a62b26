/*
 * Builds a Delaunay output from an ArcMap polyline network and a point layer, then adds the
 * results to the map. Callers first set the network, point, direction and output settings through
 * the properties, then call Excecute. Excecute loads the boundary, network and points into one
 * SNAPLib instance and drives its steps in a fixed order: network check, index, division, shortest
 * paths, Delaunay. It then writes a segment shapefile and, when a second directory is set, a point
 * shapefile, advancing the ArcMap status bar after each stage. The combo-box helpers pass the same
 * captured map to cmmnArcMap, so the choices offered on a form match the layers that Excecute
 * later reads.
 */
using System;
using System.Configuration.Install;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Settings live in plain fields behind properties. Dispose holds nothing to release, because
    /// the SNAPLib instance is created and disposed inside each Excecute call.
    /// </summary>
    internal class amDelaunay : IBasicPoint, INetwork, System.IDisposable
    {
        private IApplication m_pApp;
        private IMxDocument m_pMxDocument;
        /// <summary>
        /// Captured once in the constructor, so layer lookups keep using this map even if the user
        /// later switches the focus map.
        /// </summary>
        private IMap m_pMap;

        private bool m_blnNetwork_3D;
        private string m_strNetwork_Layer;
        private string m_strNetwork_GroupNoField;
        private string m_strNetwork_LogicalLenFld;
        private string m_strDirectedField;
        /// <summary>
        /// One value governs three calls: it is passed to SetNetwork, CalcShortestPath and
        /// CalcDelaunay.
        /// </summary>
        private int m_intDirection;
        private string m_strDir1;
        private string m_strFileName1;
        /// <summary>
        /// An empty Dir2 means no point shapefile is written, and it also lowers the progress bar
        /// maximum.
        /// </summary>
        private string m_strDir2;
        private string m_strFileName2;
        private bool m_blnOutput_Node;
        private bool m_blnOutput_AccessPoint;
        private bool m_blnOutput_NonAccessPoint;
        private bool m_blnOutput_BoundaryPoint;

        private string m_strBasicPoint_Layer;
        private string m_strBasicPoint_GroupNoField;
        private double m_dblBasicPoint_Buffer; 

        /// <summary>
        /// File name used in Dir1 for the shapefile written when the user answers No to the network
        /// check warning.
        /// </summary>
        private string m_strFileNameWarning = "WARNING";

        /// <summary>
        /// Casts the application document to IMxDocument and reads its active view's focus map,
        /// then starts every setting empty, false or zero.
        /// </summary>
        public amDelaunay(IApplication pApp)
        {
            m_pApp = pApp;
            m_pMxDocument = (IMxDocument)m_pApp.Document;
            m_pMap = m_pMxDocument.ActiveView.FocusMap;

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
        }

        public void Dispose()
        {
        }

        public bool Network_3D
        {
            set { m_blnNetwork_3D = value; }
            get { return m_blnNetwork_3D; }
        }

        public string Network_Layer
        {
            set { m_strNetwork_Layer = value; }
            get { return m_strNetwork_Layer; }
        }

        public string Network_GroupNoField
        {
            set { m_strNetwork_GroupNoField = value; }
            get { return m_strNetwork_GroupNoField; }
        }

        public string Network_LogicalLengthField
        {
            set { m_strNetwork_LogicalLenFld = value; }
            get { return m_strNetwork_LogicalLenFld; }
        }

        public string DirectedField
        {
            set { m_strDirectedField = value; }
            get { return m_strDirectedField; }
        }

        public int Direction
        {
            set { m_intDirection = value; }
            get { return m_intDirection; }
        }

        public string BasicPoint_Layer
        {
            set { m_strBasicPoint_Layer = value; }
            get { return m_strBasicPoint_Layer; }
        }

        public string BasicPoint_GroupNoField
        {
            set { m_strBasicPoint_GroupNoField = value; }
            get { return m_strBasicPoint_GroupNoField; }
        }

        public double BasicPoint_Buffer
        {
            set { m_dblBasicPoint_Buffer = value; }
            get { return m_dblBasicPoint_Buffer; }
        }

        public string Dir1
        {
            set { m_strDir1 = value; }
            get { return m_strDir1; }
        }

        public string FileName1
        {
            set { m_strFileName1 = value; }
            get { return m_strFileName1; }
        }

        public string Dir2
        {
            set { m_strDir2 = value; }
            get { return m_strDir2; }
        }

        public string FileName2
        {
            set { m_strFileName2 = value; }
            get { return m_strFileName2; }
        }

        public bool Output_Node
        {
            set { m_blnOutput_Node = value; }
            get { return m_blnOutput_Node; }
        }

        public bool Output_AccessPoint
        {
            set { m_blnOutput_AccessPoint = value; }
            get { return m_blnOutput_AccessPoint; }
        }

        public bool Output_NonAccessPoint
        {
            set { m_blnOutput_NonAccessPoint = value; }
            get { return m_blnOutput_NonAccessPoint; }
        }

        public bool Output_BoundaryPoint
        {
            set { m_blnOutput_BoundaryPoint = value; }
            get { return m_blnOutput_BoundaryPoint; }
        }

        /// <summary>
        /// Lists only polyline layers, which are the candidates for the network.
        /// </summary>
        public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
        {
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPolyline, m_pMap);
        }

        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
        {
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
        }

        /// <summary>
        /// Lists only point layers, which are the candidates for the basic points.
        /// </summary>
        public void SetPointLayerNameToComboBox(ComboBox cboBox)
        {
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPoint, m_pMap);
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
        /// Returns true only after every stage succeeds and the completion message is shown. Any
        /// failing stage, a declined network check or an exception returns false, usually after a
        /// message box.
        /// </summary>
        public bool Excecute()
        {
            // Returns false before any work when cmmnArcMap.IsExistsLayer reports true for the
            // first output. The same test is applied to the second output only when Dir2 is set.
            if (cmmnArcMap.IsExistsLayer(m_strDir1, m_strFileName1, m_pMap) == true)
            {
                return false;
            }

            if (m_strDir2 != "")
            {
                if (cmmnArcMap.IsExistsLayer(m_strDir2, m_strFileName2, m_pMap) == true)
                {
                    return false;
                }
            }

            // These early returns come before the try block and before lib exists, so there is
            // nothing to hide or dispose yet.
            IStatusBar pStatusBar = m_pApp.StatusBar;
            IStepProgressor pStepProgressor = pStatusBar.ProgressBar;
            pStepProgressor.Position = 0;

            SNAPLib.SNAPLib lib = new SNAPLib.SNAPLib();

            try
            {
                // Each StepProgressBar call advances by the step of 10. When Dir2 is empty, the
                // two point-output steps are skipped and the maximum drops from 100 to 80.
                int intMax = 100;
                if (m_strDir2 == "")
                {
                    intMax = 80;
                }
                pStatusBar.ShowProgressBar(Properties.Resources.MSG_173, 0, intMax, 10, true);
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_174);
                // The boundary is set from the network and basic point layers with the buffer
                // before the network is loaded. Every loader and calculation writes into the same
                // lib, so this order is the order in which lib receives its data.
                if (cmmnArcMap.SetBoundary(m_strNetwork_Layer, m_strBasicPoint_Layer, "", m_dblBasicPoint_Buffer, 0, m_pMap, lib) == false)
                {
                    return false;
                }
                if (cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer, m_strNetwork_GroupNoField,
                     m_strNetwork_LogicalLenFld, m_strDirectedField, m_intDirection, m_pMap, lib) == false)
                {
                    return false;
                }
                // When the check fails, the user decides. Yes tells lib to continue. No classifies
                // the network, writes and adds the WARNING segment layer rendered by AcsPntID,
                // then aborts. Cancel just aborts. Both No and Cancel return false.
                if (lib.CheckNetwork() == false)
                {
                    DialogResult dlgRes = MessageBox.Show(Properties.Resources.MSG_82, "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    switch (dlgRes)
                    {
                        case DialogResult.Yes:
                            lib.CheckNetwork_Continue();
                            break;
                        case DialogResult.No:
                            lib.CheckNetwork_ClassifyNetwork();
                            // The warning file is created with argument 0, while the Delaunay
                            // output below uses 1. A failed Create returns without calling
                            // CheckNetwork_Abort.
                            shpSegment pACSSegment = new shpSegment(m_strDir1, m_strFileNameWarning, lib);
                            if (pACSSegment.Create(0) == false)
                            {
                                return false;
                            }
                            pStatusBar.StepProgressBar();
                            pStatusBar.set_Message(0, Properties.Resources.MSG_175);
                            pACSSegment.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);
                            lib.CheckNetwork_Abort();
                            return false;
                        case DialogResult.Cancel:
                            lib.CheckNetwork_Abort();
                            return false;
                    }
                }
                
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_176);
                // The index is built only after the network is accepted and before the points are
                // loaded.
                if (lib.CreateIndex() == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_83, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_177);
                // Points are loaded with the same buffer used for the boundary.
                if (cmmnArcMap.SetPoint(m_strBasicPoint_Layer, m_strBasicPoint_GroupNoField, m_dblBasicPoint_Buffer, m_pMap, lib, 0, null) == false)
                {
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_178);
                // Division, shortest paths and Delaunay each run on the state left in lib by the
                // previous step. The first failure shows its own message and stops the chain.
                if (lib.Devide() == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_84, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_179);
                // The shortest-path step takes the same direction as the network, plus a fixed -1
                // argument.
                if (lib.CalcShortestPath(m_intDirection, -1) == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_85, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_180);
                if (lib.CalcDelaunay(m_intDirection) == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_86, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_181);

                // The Delaunay segments are written to Dir1/FileName1 and added as a layer with a
                // unique-value renderer keyed on the Delaunay field.
                shpSegment shpSeg = new shpSegment(m_strDir1, m_strFileName1, lib);
                if (shpSeg.Create(1) == false)
                {
                    return false;
                }
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_182);
                shpSeg.AddLayer("Delaunay", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);

                // The point output is optional. Its four type flags are copied onto the writer
                // before Create, so they decide which point kinds go into the file.
                if (m_strDir2 != "")
                {
                    pStatusBar.StepProgressBar();
                    pStatusBar.set_Message(0, Properties.Resources.MSG_183);
                    shpPoint shpPnt = new shpPoint(m_strDir2, m_strFileName2, lib);
                    shpPnt.Output_Node = m_blnOutput_Node;
                    shpPnt.Output_AccessPoint = m_blnOutput_AccessPoint;
                    shpPnt.Output_NonAccessPoint = m_blnOutput_NonAccessPoint;
                    shpPnt.Output_BoundaryPoint = m_blnOutput_BoundaryPoint;
                    if (shpPnt.Create() == false)
                    {
                        return false;
                    }
                    pStatusBar.StepProgressBar();
                    pStatusBar.set_Message(0, Properties.Resources.MSG_184);
                    // Adds the point file to the document under the four names passed here.
                    shpPnt.AddLayer(m_pMxDocument, "Node", "AccessPoint", "CellPoint", "CenterPoint");
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_218);
                // Shown only after every selected output has been written and added.
                MessageBox.Show(Properties.Resources.MSG_109, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;

            }
            catch (System.Exception e)
            {
                // Any exception from lib, the shapefile writers or ArcObjects shows its message
                // and returns false instead of propagating.
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // The finally block runs on every exit from the try, including the early returns
                // and the warning path. This keeps the progress bar from staying visible and
                // releases lib exactly once per call.
                pStatusBar.HideProgressBar();
                lib.Dispose();
            }
        }
    }
}
