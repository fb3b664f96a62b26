/*
 * Runs a clustering analysis of base points on a road network inside ArcMap. The properties only
 * store what a form fills in, and the combo-box helpers pass the focus map to cmmnArcMap. Excecute
 * drives a SNAPLib.SNAPLib object through a fixed order: set the boundary from the network and
 * base point layers, load and check the network, build the index, load base points, divide,
 * compute shortest paths and clusters, then write them to Dir1/FileName1.csv. Any failing step
 * stops the run with false. The progress bar is hidden and the SNAPLib object disposed on every
 * exit from the try block.
 */
using System;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Keeps one run's settings. Excecute reads them all at once, so every value must be in place
    /// before it is called. Each run builds its own SNAPLib object.
    /// </summary>
    class amClumping : IBasicPoint
    {
        /// <summary>
        /// Taken in the constructor; m_pMap is the focus map at that moment, so layer lookups keep
        /// using it even if the active view's map changes later.
        /// </summary>
        IApplication m_pApp;
        IMxDocument m_pMxDocument;
        IMap m_pMap;

        bool m_blnNetwork_3D;       // ネットワークモードは2D（false）か3D（true）か
        string m_strNetwork_Layer;  // 道路網レイヤ名
        string m_strNetwork_GroupNoField;   // 道路グループ番号格納フィールド
        string m_strNetwork_LogicalLenFld;  // アクセス圏（移動距離）を算出する処理において、ダイクストラ法を適用する際に使用する長さ
        string m_strDirectedField;  // 有向フィールド
        /// <summary>
        /// Used twice in Excecute, for loading the network and again for the shortest-path
        /// calculation, so both steps see the same direction.
        /// </summary>
        int m_intDirection; // 有向フィールドにおける方向

        /// <summary>
        /// Dir1 is also where the WARNING segment file goes when the network check is answered with
        /// No.
        /// </summary>
        string m_strDir1,m_strFileName1;   // 道路網出力先
        string m_strDir2, m_strFileName2;   // ポイント出力先
        bool m_blnOutput_Node;  // ノードを出力するかしないか
        bool m_blnOutput_AccessPoint;       // アクセスポイントをポイントとして出力するかしないか
        bool m_blnOutput_NonAccessPoint;    // 非アクセスポイントをポイントとして出力するかしないか
        bool m_blnOutput_BoundaryPoint;     // 境界ポイントをポイントとして出力するかしないか

        string m_strBasicPoint_Layer;  // 集積解析対象ベースポイントレイヤ名
        string m_strBasicPoint_GroupNoField;   // 集積解析ベースポイントグループ番号格納フィールド（無い場合は""）
        /// <summary>
        /// Feeds both the analysis boundary and the base point loading in Excecute.
        /// </summary>
        double m_dblBasicPoint_Buffer;     // ベースポイント拡張半径

        /// <summary>
        /// A fixed name, not a setting; shpSegment combines it with Dir1 when it writes the network
        /// check result.
        /// </summary>
        string m_strFileNameWarning = "WARNING";    // インデックスのエラーチェック結果のファイル名

        #region 初期化、終了処理

        /// <summary>
        /// The cast expects the application's document to be an ArcMap document. Settings start
        /// empty, false or zero, and neither this constructor nor the setters check them.
        /// </summary>
        public amClumping(IApplication pApp)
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

        /// <summary>
        /// Nothing is held here to release: the SNAPLib object lives only inside each Excecute
        /// call.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Every property below is a plain field pass-through with no validation, so a bad value
        /// surfaces only during Excecute.
        /// </summary>
        public bool Network_3D
        {
            set
            {
                m_blnNetwork_3D = value;
            }
            get
            {
                return m_blnNetwork_3D;
            }
        }

        public string Network_Layer
        {
            set
            {
                m_strNetwork_Layer = value;
            }
            get
            {
                return m_strNetwork_Layer;
            }
        }

        public string Network_GroupNoField
        {
            set
            {
                m_strNetwork_GroupNoField = value;
            }
            get
            {
                return m_strNetwork_GroupNoField;
            }
        }

        public string Network_LogicalLengthField
        {
            set
            {
                m_strNetwork_LogicalLenFld = value;
            }
            get
            {
                return m_strNetwork_LogicalLenFld;
            }
        }

        public string DirectedField
        {
            set
            {
                m_strDirectedField = value;
            }
            get
            {
                return m_strDirectedField;
            }
        }

        public int Direction
        {
            set
            {
                m_intDirection = value;
            }
            get
            {
                return m_intDirection;
            }
        }

        public string BasicPoint_Layer
        {
            set
            {
                m_strBasicPoint_Layer = value;
            }
            get
            {
                return m_strBasicPoint_Layer;
            }
        }

        public string BasicPoint_GroupNoField
        {
            set
            {
                m_strBasicPoint_GroupNoField = value;
            }
            get
            {
                return m_strBasicPoint_GroupNoField;
            }
        }

        public double BasicPoint_Buffer
        {
            set
            {
                m_dblBasicPoint_Buffer = value;
            }
            get
            {
                return m_dblBasicPoint_Buffer;
            }
        }

        public string Dir1
        {
            set
            {
                m_strDir1 = value;
            }
            get
            {
                return m_strDir1;
            }
        }

        public string FileName1
        {
            set
            {
                m_strFileName1 = value;
            }
            get
            {
                return m_strFileName1;
            }
        }

        public string Dir2
        {
            set
            {
                m_strDir2 = value;
            }
            get
            {
                return m_strDir2;
            }
        }

        public string FileName2
        {
            set
            {
                m_strFileName2 = value;
            }
            get
            {
                return m_strFileName2;
            }
        }

        public bool Output_Node
        {
            set
            {
                m_blnOutput_Node = value;
            }
            get
            {
                return m_blnOutput_Node;
            }
        }

        public bool Output_AccessPoint
        {
            set
            {
                m_blnOutput_AccessPoint = value;
            }
            get
            {
                return m_blnOutput_AccessPoint;
            }
        }

        public bool Output_NonAccessPoint
        {
            set
            {
                m_blnOutput_NonAccessPoint = value;
            }
            get
            {
                return m_blnOutput_NonAccessPoint;
            }
        }

        public bool Output_BoundaryPoint
        {
            set
            {
                m_blnOutput_BoundaryPoint = value;
            }
            get
            {
                return m_blnOutput_BoundaryPoint;
            }
        }

        #endregion

        #region 各コントロールを初期化するメソッド

        /// <summary>
        /// Offers polyline layers for the network choice, while SetPointLayerNameToComboBox below
        /// offers point layers for the base points.
        /// </summary>
        public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
        {
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPolyline, m_pMap);
        }

        /// <summary>
        /// Lets cmmnArcMap set the 3D check box from the named layer in this map.
        /// </summary>
        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
        {
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
        }

        public void SetPointLayerNameToComboBox(ComboBox cboBox)
        {
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPoint, m_pMap);
        }

        // intFieldTypeでフィールドのタイプの範囲を制限する
        //		例　intFieldType = 2(インテジャー) or 4(シングル) or 8(文字) なら0,2,3,4を指定
        public void SetFieldNameToComboBox(ComboBox cboBox, string strLayerName, int intFieldType)
        {
            cmmnArcMap.SetFieldNameToComboBox(cboBox, strLayerName, m_pMap, intFieldType);
        }

        /// <summary>
        /// Forwards the named layer and this map to cmmnArcMap to list candidates for the logical
        /// length field.
        /// </summary>
        public void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, string strLayerName)
        {
            cmmnArcMap.SetLogicalLengthFieldNameToComboBox(cboBox, strLayerName, m_pMap);
        }

        #endregion

        #region 実行メソッド

        /// <summary>
        /// Returns true only after the cluster CSV is written and the completion message shown;
        /// every other path returns false. Failures in the cmmnArcMap steps return without a
        /// message from this method. SNAPLib step failures show a specific message, and exceptions
        /// show their own text.
        /// </summary>
        public bool Excecute()
        {
            IStatusBar pStatusBar = m_pApp.StatusBar;
            IStepProgressor pStepPro = pStatusBar.ProgressBar;
            // Reset before the bar is shown so a previous run's position does not carry over.
            pStepPro.Position = 0;

            // Created before try so finally can always dispose it; if its constructor throws, the
            // exception leaves this method uncaught.
            SNAPLib.SNAPLib snap = new SNAPLib.SNAPLib();
            try
            {
                // The range is 0 to 80 with step 10. The success path calls StepProgressBar eight
                // times, 8 × 10 = 80, so the bar fills at the end.
                pStatusBar.ShowProgressBar(SNAP_ArcMap.Properties.Resources.MSG_153, 0, 80, 10, true);
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_154);

                // ネットワーク解析の範囲を設定
                if (cmmnArcMap.SetBoundary(m_strNetwork_Layer, m_strBasicPoint_Layer, "", m_dblBasicPoint_Buffer, 0, m_pMap, snap) == false)
                {
                    // Unlike amNetwork, the boundary here uses both the network layer and the base
                    // point layer widened by the buffer. A false result ends the run with no
                    // message from this method.
                    return false;
                }

                // ネットワーク道路網を設定
                if (cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer, m_strNetwork_GroupNoField, m_strNetwork_LogicalLenFld, m_strDirectedField, m_intDirection, m_pMap, snap) == false)
                {
                    // The network is loaded only after the boundary has been set on the same snap
                    // object.
                    return false;
                }
                
                // A failed check asks the user to choose. Yes continues with the network as it is,
                // No writes and shows the problem segments and then stops, and Cancel just stops.
                if (snap.CheckNetwork() == false)
                {
                    DialogResult ret = MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_66, "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    switch(ret)
                    {
                        case DialogResult.Yes:
                            // break leaves the switch, and the run goes on to indexing.
                            snap.CheckNetwork_Continue();
                            break;
                        case DialogResult.No:
                            // Classification runs before shpSegment is built from the same snap
                            // object.
                            snap.CheckNetwork_ClassifyNetwork();

                            shpSegment cShpSeg = new shpSegment(m_strDir1, m_strFileNameWarning, snap);
                            // If the WARNING shapefile cannot be created, the run ends here;
                            // finally still hides the bar and disposes snap.
                            if (cShpSeg.Create(0) == false)
                            {
                                return false;
                            }

                            pStatusBar.StepProgressBar();
                            pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_155);

                            // Adds the warning segments to the map document with a unique-value
                            // renderer on AcsPntID.
                            cShpSeg.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);
                            // Even after the warning layer is shown, the run is aborted and
                            // reported as false.
                            snap.CheckNetwork_Abort();
                            return false;
                        case DialogResult.Cancel:
                            snap.CheckNetwork_Abort();
                            return false;
                    }
                }

                // 道路ネットワーククラスの道路線分ごとにインデックス（アクセスポイント、グループ番号、アクセスポイントまでの距離）を作らせる
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_156);
                // Index building follows the network check, and base points are loaded only after
                // it.
                if (snap.CreateIndex() == false)
                {
                    MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_67, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // ベースポイントレイヤからベースポイントを作成する
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_157);
                // Base points come from the chosen layer with the optional group field and the
                // same buffer used for the boundary.
                if (cmmnArcMap.SetPoint(m_strBasicPoint_Layer, m_strBasicPoint_GroupNoField, m_dblBasicPoint_Buffer, m_pMap, snap, 0, null) == false)
                {
                    return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_158);
                // Devide runs after the points are loaded and before shortest paths are
                // calculated.
                if (snap.Devide() == false)
                {
                    MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_68, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // 道路ネットワーククラスの全ノードにおいて、距離を求める
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_159);
                // The direction code passed here matches the one given to SetNetwork.
                if (snap.CalcShortestPath(m_intDirection, -1) == false)
                {
                    MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_69, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // 集積を求める
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_160);
                // Runs only after the shortest paths have been computed successfully.
                if (snap.CalcCluster() == false)
                {
                    MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_70, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // 任意箇所（リンク、ポイント）の集積の値を出力する
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_161);
                // The path is Dir1, the platform separator, FileName1 and ".csv": Dir1 "out" and
                // FileName1 "result" give "out\result.csv" on Windows.
                if (snap.OutputCluster(m_strDir1 + System.IO.Path.DirectorySeparatorChar + m_strFileName1 + ".csv") == false)
                {
                    MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_71, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, SNAP_ArcMap.Properties.Resources.MSG_162);

                // The success message is shown before returning true, while the bar is still
                // visible.
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_72, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (Exception e)
            {
                // Any exception from the steps above is reported by its message and turned into
                // false.
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns above, so the
                // bar is hidden and snap released.
                pStatusBar.HideProgressBar();
                snap.Dispose();
            }
        }

        #endregion
    }
}
