/*
 * Runs an all-pairs network distance job in ArcMap. A dialog fills the properties, then Excecute
 * drives one SNAPLib instance through these steps in order: boundary, network load, connectivity
 * check, spatial index, point loading, network division, and finally a CSV of distances between
 * nodes. The object keeps the application, document and focus map taken at construction, and every
 * combo-box helper reads that same map through cmmnArcMap. Each step returns false to stop the
 * job. The library is disposed and the progress bar hidden on every exit after it is created.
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

namespace SNAP_ArcMap
{
    /// <summary>
    /// Exposes its settings through IBasicPoint and INetwork; every property is a plain field
    /// accessor with no validation, so a bad layer or field name only surfaces when Excecute runs.
    /// </summary>
    class amB2BDistance : IBasicPoint, INetwork
    {
        /// <summary>
        /// Captured once in the constructor; the map is whatever was the focus map at that moment,
        /// so a later change of focus map in ArcMap is not seen by this object.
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
        /// Passed unchanged both to cmmnArcMap.SetNetwork and to OutputB2B, so network loading and
        /// distance output use the same direction value.
        /// </summary>
        private int m_intDirection;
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
        /// Handed to both SetBoundary and SetPoint, so the boundary and the point loading use the
        /// same buffer; it is 0 until set.
        /// </summary>
        private double m_dblBasicPoint_Buffer;

        /// <summary>
        /// Fixed file name for the classified segment output written into Dir1 when the network is
        /// not connected and the user answers No.
        /// </summary>
        private string m_strFileNameWarning = "WARNING";

        /// <summary>
        /// Every string setting starts as the empty string and Direction and the buffer start at 0,
        /// so calling Excecute before the dialog sets them passes empty layer names to cmmnArcMap.
        /// </summary>
        public amB2BDistance(IApplication pApp)
        {
            m_pApp = pApp;
            m_pMxDocument = (IMxDocument)m_pApp.Document;
            m_pMap = m_pMxDocument.ActiveView.FocusMap;

            // Property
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
        /// layer are listed.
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
        /// Returns true only when the CSV has been written. Every failure or cancellation returns
        /// false, mostly after a message box here, though SetBoundary, SetNetwork and SetPoint
        /// failures return false without one from this method.
        /// </summary>
        public bool Excecute()
        {
            IStatusBar pStatusBar = m_pApp.StatusBar;
            IStepProgressor pStepProgressor = pStatusBar.ProgressBar;
            // Resets the step progressor before the bar is shown, so a previous run's position
            // does not carry over.
            pStepProgressor.Position = 0;

            // All later steps work on this one instance and share its state; it is disposed in the
            // finally block and must not be used after that.
            SNAPLib.SNAPLib pSNAPLib = new SNAPLib.SNAPLib();

            try
            {
                int intMax;

                // The bar runs from 0 to 60 in steps of 10, and the normal path calls
                // StepProgressBar six times, so it reaches 60 as the completion message appears.
                intMax = 60;        // ネットワーク，基準点，ノード, 最短経路

                pStatusBar.ShowProgressBar(Properties.Resources.MSG_143, 0, intMax, 10, true);
                pStatusBar.StepProgressBar();

                // "境界を作成しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_136);

                // ネットワークレイヤの指定
                if (cmmnArcMap.SetBoundary(m_strNetwork_Layer, m_strBasicPoint_Layer, "", m_dblBasicPoint_Buffer, 0, m_pMap, pSNAPLib) == false)
                {
                    return false;
                }
                // Loads the network into the same instance only after the boundary has been set; a
                // false here still reaches the finally block.
                if (cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer, m_strNetwork_GroupNoField, m_strNetwork_LogicalLenFld, m_strDirectedField, m_intDirection, m_pMap, pSNAPLib) == false)
                {
                    return false;
                }

                // ネットワークのチェック
                if (pSNAPLib.CheckNetwork() == false)
                {
                    // ネットワークが連結でない場合
                    DialogResult result = MessageBox.Show(Properties.Resources.MSG_53, "Warning",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                    // The dialog is YesNoCancel, so only these three results can come back: Yes
                    // continues into indexing, while No and Cancel both end the job with false.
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
                            pStatusBar.set_Message(0, Properties.Resources.MSG_137);
                            // The unique-value renderer on AcsPntID gives each AcsPntID value its
                            // own symbol in the warning layer.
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
                pStatusBar.set_Message(0, Properties.Resources.MSG_138);
                // The index is built only after the connectivity check has passed or been
                // continued, and before the points are loaded.
                if (pSNAPLib.CreateIndex() == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_54, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // 点の取得
                pStatusBar.StepProgressBar();
                // "基準点を用意しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_139);
                // The trailing 0 and null are fixed here; amVoronoi passes its additive-field name
                // in the null position.
                if (cmmnArcMap.SetPoint(m_strBasicPoint_Layer, m_strBasicPoint_GroupNoField,
                    m_dblBasicPoint_Buffer, m_pMap, pSNAPLib, 0, null) == false)
                {
                    return false;
                }

                // ネットワークの分割
                pStatusBar.StepProgressBar();
                // "ネットワークを分割しています。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_140);
                // Division runs only after the points have been loaded into the library.
                if (pSNAPLib.Devide() == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_55, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // 全ノード間距離(B2B距離)の出力
                pStatusBar.StepProgressBar();
                // "全ノード間距離(B2B距離)ファイルを作成しています。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_141);
                // Joins Dir1, the platform separator, FileName1 and ".csv"; for Dir1 "out" and
                // FileName1 "b2b" on Windows this gives out\b2b.csv.
                string strB2B_Path = m_strDir1 + System.IO.Path.DirectorySeparatorChar + m_strFileName1 + ".csv";
                if (pSNAPLib.OutputB2B(strB2B_Path, m_intDirection) == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_56, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                pStatusBar.StepProgressBar();
                // "完了しました。。"
                pStatusBar.set_Message(0, Properties.Resources.MSG_142);
                // The completion box appears only after OutputB2B has returned true.
                MessageBox.Show(Properties.Resources.MSG_57, "Information",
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
