/*
 * Builds a network Voronoi division in ArcMap. Excecute refuses to run if the output layers
 * already exist. Otherwise it drives one SNAPLib instance through boundary, network load,
 * connectivity check, spatial index, point loading with an optional additive field, division and
 * shortest-path calculation. The result is written as a segment shapefile in Dir1 and added with
 * one symbol per AcsPntID value. When Dir2 is not empty, a point shapefile filtered by the four
 * Output flags is also written there.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataSourcesFile;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Settings are plain field accessors with no validation; Dir2 also acts as the switch for the
    /// optional node output.
    /// </summary>
    class amVoronoi : IVoronoi
    {
        /// <summary>
        /// Captured once in the constructor; the map is the focus map at that moment, and the
        /// combo-box helpers and Excecute all read it.
        /// </summary>
        private IApplication m_pApp;
        private IMxDocument m_pMxDocument;
        private IMap m_pMap;

        private bool m_blnNetwork_3D;
        private string m_strNetwork_Layer;
        private string m_strNetwork_GroupNoField;
        private string m_strNetwork_LogicalLenFld;
        private string m_strDirectedField;
        /// <summary>
        /// Passed to SetNetwork and to CalcShortestPath, so the network is loaded and searched with
        /// the same direction value.
        /// </summary>
        private int m_intDirection;
        private string m_strDir1;
        private string m_strFileName1;
        private string m_strDir2;
        private string m_strFileName2;
        /// <summary>
        /// These four flags are copied onto the shpPoint writer only when Dir2 is not empty;
        /// otherwise they have no effect on the run.
        /// </summary>
        private bool m_blnOutput_Node;
        private bool m_blnOutput_AccessPoint;
        private bool m_blnOutput_NonAccessPoint;
        private bool m_blnOutput_BoundaryPoint;
        private string m_strBasicPoint_Layer;
        private string m_strBasicPoint_GroupNoField;
        /// <summary>
        /// Field name given to SetPoint as its last argument; it stays null unless set, which is
        /// the same value amB2BDistance passes there.
        /// </summary>
        private string m_strVoronoi_AdditiveField;
        private double m_dblBasicPoint_Buffer;
        /// <summary>
        /// Distance limit handed to CalcShortestPath; it is -1 unless the dialog sets another
        /// value.
        /// </summary>
        private double m_dblMaxDistance;

        /// <summary>
        /// Fixed file name for the classified segment output written into Dir1 when the network is
        /// not connected and the user answers No.
        /// </summary>
        private string m_strFileNameWarning = "WARNING";

        /// <summary>
        /// String settings start empty, the additive field starts null and MaxDistance starts at
        /// -1, so Excecute called before the dialog passes these defaults on unchanged.
        /// </summary>
        public amVoronoi(IApplication pApp)
        {
            m_pApp = pApp;
            m_pMxDocument = (IMxDocument)m_pApp.Document;
            m_pMap = m_pMxDocument.ActiveView.FocusMap;

            // Property
            m_blnNetwork_3D = false;
            m_strNetwork_Layer = "";
            m_strNetwork_GroupNoField = "";
            m_strNetwork_LogicalLenFld = "";
            m_strVoronoi_AdditiveField = null;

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

            m_dblMaxDistance = -1;
        }

        /// <summary>
        /// Holds nothing to release; the SNAPLib object is created and disposed inside each
        /// Excecute call.
        /// </summary>
        public void Dispose()
        {
        }

        #region "Property"

        public bool Network_3D
        {
            get
            {
                return (m_blnNetwork_3D);
            }
            set
            {
                m_blnNetwork_3D = value;
            }
        }

        public string Network_Layer
        {
            get
            {
                return (m_strNetwork_Layer);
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
                return (m_strNetwork_GroupNoField);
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
                return (m_strNetwork_LogicalLenFld);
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
                return (m_strDirectedField);
            }
            set
            {
                m_strDirectedField = value;
            }
        }

        public int Direction
        {
            get
            {
                return (m_intDirection);
            }
            set
            {
                m_intDirection = value;
            }
        }

        public string BasicPoint_Layer
        {
            get
            {
                return (m_strBasicPoint_Layer);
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
                return (m_strBasicPoint_GroupNoField);
            }
            set
            {
                m_strBasicPoint_GroupNoField = value;
            }
        }

        public string Voronoi_AdditiveField
        {
            get
            {
                return (m_strVoronoi_AdditiveField);
            }
            set
            {
                m_strVoronoi_AdditiveField = value;
            }
        }

        public double BasicPoint_Buffer
        {
            get
            {
                return (m_dblBasicPoint_Buffer);
            }
            set
            {
                m_dblBasicPoint_Buffer = value;
            }
        }

        public string Dir1
        {
            get
            {
                return (m_strDir1);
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
                return (m_strFileName1);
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
                return (m_strDir2);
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
                return (m_strFileName2);
            }
            set
            {
                m_strFileName2 = value;
            }
        }

        public bool Output_Node
        {
            get
            {
                return (m_blnOutput_Node);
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
                return (m_blnOutput_AccessPoint);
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
                return (m_blnOutput_NonAccessPoint);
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
                return (m_blnOutput_BoundaryPoint);
            }
            set
            {
                m_blnOutput_BoundaryPoint = value;
            }
        }

        public double MaxDistance
        {
            get
            {
                return (m_dblMaxDistance);
            }
            set
            {
                m_dblMaxDistance = value;
            }
        }

        #endregion

        #region "Method"

        /// <summary>
        /// Fills the combo box with polyline layer names from the cached focus map;
        /// SetPointLayerNameToComboBox does the same for point layers.
        /// </summary>
        public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
        {
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPolyline, m_pMap);
        }

        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
        {
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
        }

        public void SetPointLayerNameToComboBox(ComboBox cboBox)
        {
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPoint, m_pMap);
        }

        /// <summary>
        /// intFieldType is passed straight through, so cmmnArcMap decides which fields of the named
        /// layer are listed, for example for the additive field.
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
        /// Returns true only when all outputs are written and added. It returns false early, before
        /// any progress bar or library exists, when a layer for either output is already in the
        /// map.
        /// </summary>
        public bool Excecute()
        {
            // 既存のレイヤがある場合は処理を終了
            if (cmmnArcMap.IsExistsLayer(m_strDir1, m_strFileName1, m_pMap) == true)
            {
                return (false);
            }
            // The node-output check is skipped when Dir2 is the empty string, matching the later
            // branch that only writes node output for a non-empty Dir2.
            if (m_strDir2 != "")
            {
                if (cmmnArcMap.IsExistsLayer(m_strDir2, m_strFileName2, m_pMap) == true)
                {
                    return (false);
                }
            }

            IStatusBar pStatusBar = m_pApp.StatusBar;
            IStepProgressor pStepProgressor = pStatusBar.ProgressBar;
            // Resets the step progressor before the bar is shown, so a previous run's position
            // does not carry over.
            pStepProgressor.Position = 0;

            // All later steps work on this one instance and share its state; the finally block
            // disposes it on every exit from the try.
            SNAPLib.SNAPLib pSNAPLib = new SNAPLib.SNAPLib();

            try
            {
                int intMax;

                // The ceiling is 90 with node output and 70 without it; the difference of 20
                // matches the two extra StepProgressBar calls made only in the Dir2 branch, each
                // advancing by 10.
                intMax = 90;        // ネットワーク，基準点，ノード, 最短経路, 分割, 最更新
                if (m_strDir2 == "")
                {
                    intMax = 70;    // ネットワーク，基準点，ノード
                }

                pStatusBar.ShowProgressBar(Properties.Resources.MSG_231, 0, intMax, 10, true);
                pStatusBar.StepProgressBar();

                // "境界を作成しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_232);


                // ネットワークレイヤの指定
                if (cmmnArcMap.SetBoundary(m_strNetwork_Layer, m_strBasicPoint_Layer, "", m_dblBasicPoint_Buffer, 0, m_pMap, pSNAPLib) == false)
                {
                    return false;
                }
                // Loads the network into the same instance only after the boundary has been set;
                // any false here still reaches the finally block.
                if (cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer, m_strNetwork_GroupNoField, m_strNetwork_LogicalLenFld, m_strDirectedField, m_intDirection, m_pMap, pSNAPLib) == false)
                {
                    return false;
                }

                // ネットワークのチェック
                if (pSNAPLib.CheckNetwork() == false)
                {
                    // ネットワークが連結でない場合
                    DialogResult result = MessageBox.Show(Properties.Resources.MSG_115, "Warning",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                    // A YesNoCancel box returns only these three results: Yes continues into
                    // indexing, while No and Cancel both end the job with false.
                    switch (result)
                    {
                        case DialogResult.Yes:
                            // 処理を継続する場合
                            pSNAPLib.CheckNetwork_Continue();
                            break;

                        case DialogResult.No:
                            // ネットワークを分割し処理を終了する場合
                            pSNAPLib.CheckNetwork_ClassifyNetwork();
                            // ネットワーク内の結節点が付与された区間の出力
                            // "ネットワークを分類し終了しています。。"
                            shpSegment pshpSegmentWarning = new shpSegment(m_strDir1, m_strFileNameWarning, pSNAPLib);
                            // If Create fails, the method returns before CheckNetwork_Abort is
                            // reached; the finally block still disposes the library.
                            if (pshpSegmentWarning.Create(0) == false)
                            {
                                return false;
                            }

                            pStatusBar.StepProgressBar();
                            // "レイヤを作成しています。。"
                            pStatusBar.set_Message(0, Properties.Resources.MSG_233);
                            pshpSegmentWarning.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);
                            // Abort runs only after the warning layer has been added, so that
                            // layer stays in the map even though the job returns false.
                            pSNAPLib.CheckNetwork_Abort();
                            return false;

                        case DialogResult.Cancel:
                            // 処理をキャンセルする場合
                            pSNAPLib.CheckNetwork_Abort();
                            return false;
                    }
                }

                // ネットワークのセグメントに対するインデックスの作成
                pStatusBar.StepProgressBar();
                // "空間インデックスを作成しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_234);
                // The index is built only after the connectivity check has passed or been
                // continued, and before the points are loaded.
                if (pSNAPLib.CreateIndex() == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_116, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // 点の取得
                pStatusBar.StepProgressBar();
                // "基準点を用意しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_235);
                // Unlike amB2BDistance, this passes the additive-field name as the last argument,
                // so each point can carry that field's value into the library.
                if (cmmnArcMap.SetPoint(m_strBasicPoint_Layer, m_strBasicPoint_GroupNoField,
                    m_dblBasicPoint_Buffer, m_pMap, pSNAPLib, 0, m_strVoronoi_AdditiveField) == false)
                {
                    return false;
                }

                // ネットワークを分割する
                pStatusBar.StepProgressBar();
                // "ネットワークを分割しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_236);
                // Division runs only after the points, including any additive values, are in the
                // library.
                if (pSNAPLib.Devide() == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_117, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // メッシュごとの最短経路を求める
                pStatusBar.StepProgressBar();
                // "メッシュごとの最短経路を求めています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_237);
                // Uses the same direction value as SetNetwork and the MaxDistance setting; the
                // third argument is fixed to true here.
                if (pSNAPLib.CalcShortestPath(m_intDirection, m_dblMaxDistance, true) == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_118, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // レイヤの作成
                pStatusBar.StepProgressBar();
                // "ボロノイ図ファイルを作成しています。。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_238);
                // The main output goes into Dir1, the same folder the WARNING segments use when a
                // disconnected network is classified, under the name FileName1.
                shpSegment pshpSegment = new shpSegment(m_strDir1, m_strFileName1, pSNAPLib);
                // Create is called with two arguments here but with one for the warning file; a
                // false result stops before any layer is added.
                if (pshpSegment.Create(0, 1) == false)
                {
                    return false;
                }
                pStatusBar.StepProgressBar();
                // "レイヤを作成しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_239);
                // The unique-value renderer on AcsPntID gives each AcsPntID value its own symbol.
                pshpSegment.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);
                // Node output depends only on Dir2 being non-empty, the same test used in the
                // existing-layer check at the top.
                if (m_strDir2 != "")
                {
                    pStatusBar.StepProgressBar();
                    // "ノードレイヤを作成しています。。。"
                    pStatusBar.set_Message(0, Properties.Resources.MSG_240);
                    // The four Output flags must be set before Create, which writes the point
                    // shapefile from this same library instance.
                    shpPoint pshpPoint = new shpPoint(m_strDir2, m_strFileName2, pSNAPLib);
                    pshpPoint.Output_Node = m_blnOutput_Node;
                    pshpPoint.Output_AccessPoint = m_blnOutput_AccessPoint;
                    pshpPoint.Output_NonAccessPoint = m_blnOutput_NonAccessPoint;
                    pshpPoint.Output_BoundaryPoint = m_blnOutput_BoundaryPoint;
                    if (pshpPoint.Create() == false)
                    {
                        return false;
                    }
                    pStatusBar.StepProgressBar();
                    // "レイヤを作成しています。。"
                    pStatusBar.set_Message(0, Properties.Resources.MSG_241);
                    // The point layer is added only after its shapefile was created successfully.
                    pshpPoint.AddLayer(m_pMxDocument);
                }

                pStatusBar.StepProgressBar();
                // "完了しました。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_218);
                // The completion box appears only after the segment output and any node output
                // have succeeded.
                MessageBox.Show(Properties.Resources.MSG_109, "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from ArcObjects or the library is shown as a message and turned
                // into false instead of being thrown to the caller.
                MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // Runs on every return inside try, including the early false returns, so the bar
                // is hidden and the library disposed on every exit.
                pStatusBar.HideProgressBar();
                pSNAPLib.Dispose();
            }
        }
        #endregion
    }
}
