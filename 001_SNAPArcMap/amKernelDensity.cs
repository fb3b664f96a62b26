/*
 * Runs a network-based kernel density calculation over reference points and writes the results as
 * shapefiles added to the ArcMap document. The caller sets the properties and calls Excecute.
 * Excecute checks the outputs, loads the network and reference points into a new SNAPLib instance,
 * and lets the user decide what happens when the network check fails. It then creates access
 * points, computes density and writes a link layer plus an optional point layer. Unlike the
 * interpolation run, no observed value field is read and no point count precheck is made. The
 * combo box and check box helpers only forward to cmmnArcMap with the focus map.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Kernel密度関数クラス
    /// </summary>
    class amKernelDensity : IKernelDensity, IBasicPoint, INetwork, System.IDisposable
    {
        /// <summary>
        /// Captured once in the constructor; later changes of focus map are not seen by this
        /// instance.
        /// </summary>
        private IApplication m_pApp;
        private IMxDocument m_pMxDocument;
        private IMap m_pMap;

        /// <summary>
        /// Network settings, passed unchanged to cmmnArcMap.SetNetwork.
        /// </summary>
        private bool m_blnNetwork_3D;
        private string m_strNetwork_Layer;
        private string m_strNetwork_GroupNoField;
        private string m_strNetwork_LogicalLenFld;
        private string m_strDirectedField;
        private int m_intDirection;

        /// <summary>
        /// Output 1 holds links and is always written on success; output 2 holds points and is
        /// written only when m_strDir2 is not empty.
        /// </summary>
        private string m_strDir1;
        private string m_strFileName1;
        private string m_strDir2;
        private string m_strFileName2;

        /// <summary>
        /// Point-kind flags copied onto shpPoint before it is created.
        /// </summary>
        private bool m_blnOutput_Node;
        private bool m_blnOutput_AccessPoint;
        private bool m_blnOutput_NonAccessPoint;
        private bool m_blnOutput_BoundaryPoint;

        /// <summary>
        /// Reference point settings; the buffer radius goes to both SetBoundary and SetPoint.
        /// </summary>
        private string m_strBasicPoint_Layer;
        private string m_strBasicPoint_GroupNoField;
        private double m_dblBasicPoint_Buffer;

        /// <summary>
        /// Density parameters passed straight to CalcKernelDensity; this class checks none of their
        /// ranges, so a zero band or cell width reaches SNAPLib as it is.
        /// </summary>
        private double m_dblBandWidth;
        private double m_dblCellWidth;
        private int m_intKernel;
        private int m_intContinuous;

        /// <summary>
        /// Fixed name of the shapefile written into m_strDir1 when the user chooses to see links
        /// rejected by the network check.
        /// </summary>
        private string m_strFileNameWarning = "WARNING";

        //------------------------------------------------------------------------------------
        //	コンストラクタ
        //------------------------------------------------------------------------------------
        public amKernelDensity(IApplication pApp)
        {
            m_pApp = pApp;
            // The cast assumes an ArcMap document; any other document type makes this cast throw
            // InvalidCastException.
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
            m_dblBasicPoint_Buffer = 0.0;

            m_dblBandWidth = 0.0;
            m_dblCellWidth = 0.0;
            // Kernel starts at 3 and Continuous at 0; both are passed to SNAPLib unchanged.
            m_intKernel = 3;
            m_intContinuous = 0;
        }


        //------------------------------------------------------------------------------------
        //	デストラクタ
        //------------------------------------------------------------------------------------
        public void Dispose()
        {

        }


        //------------------------------------------------------------------------------------
        //	IKernelDensity プロパティ
        //------------------------------------------------------------------------------------
        #region プロパティ

        /// <summary>
        /// ネットワーク基盤の3D属性の有無を設定，取得する
        /// </summary>
        /// <value></value>
        public bool Network_3D
        {
            get { return m_blnNetwork_3D; }
            set { m_blnNetwork_3D = value; }
        }

        /// <summary>
        /// ネットワーク基盤のレイヤ名を設定，取得する
        /// </summary>
        /// <value></value>
        public string Network_Layer
        {
            get { return m_strNetwork_Layer; }
            set { m_strNetwork_Layer = value; }
        }

        /// <summary>
        /// ネットワーク基盤のグループ番号フィールド名を設定，取得する
        /// </summary>
        /// <value>空文字の場合は，グループ識別しない</value>
        public string Network_GroupNoField
        {
            get { return m_strNetwork_GroupNoField; }
            set { m_strNetwork_GroupNoField = value; }
        }

        /// <summary>
        /// ネットワーク基盤の論理長フィールド名を設定，取得する
        /// </summary>
        /// <value>空文字の場合は，論理長としてメートル単位のリンク長を使用する</value>
        public string Network_LogicalLengthField
        {
            get { return m_strNetwork_LogicalLenFld; }
            set { m_strNetwork_LogicalLenFld = value; }
        }

        /// <summary>
        /// 方向属性フィールド名を設定，取得する
        /// </summary>
        /// <value></value>
        public string DirectedField
        {
            get { return m_strDirectedField; }
            set { m_strDirectedField = value; }
        }

        /// <summary>
        /// 通行方向を設定，取得する
        /// </summary>
        /// <value>0：リンクの起点側から終点側に向かう方向にだけ通行可能
        /// 1：リンクの終点側から起点側に向かう方向にだけ通行可能
        /// 2：双方向
        /// 3：リンクの起点側から終点側に向かう方向にも終点側から起点側に向かう方向にも通行不可能</value>
        public int Direction
        {
            get { return m_intDirection; }
            set { m_intDirection = value; }
        }

        /// <summary>
        /// 基準地点レイヤ名を設定，取得する
        /// </summary>
        /// <value></value>
        public string BasicPoint_Layer
        {
            get { return m_strBasicPoint_Layer; }
            set { m_strBasicPoint_Layer = value; }
        }

        /// <summary>
        /// 基準地点のグループ番号フィールド名を設定，取得する
        /// </summary>
        /// <value></value>
        public string BasicPoint_GroupNoField
        {
            get { return m_strBasicPoint_GroupNoField; }
            set { m_strBasicPoint_GroupNoField = value; }
        }

        /// <summary>
        /// 基準地点の有効範囲（半径）[m]を設定，取得する
        /// </summary>
        /// <value></value>
        public double BasicPoint_Buffer
        {
            get { return m_dblBasicPoint_Buffer; }
            set { m_dblBasicPoint_Buffer = value; }
        }

        /// <summary>
        /// 出力ディレクトリ名1を設定，取得する
        /// </summary>
        /// <value></value>
        public string Dir1
        {
            get { return m_strDir1; }
            set { m_strDir1 = value; }
        }

        /// <summary>
        /// 出力ファイル名1を設定，取得する
        /// </summary>
        /// <value></value>
        public string FileName1
        {
            get { return m_strFileName1; }
            set { m_strFileName1 = value; }
        }

        /// <summary>
        /// 出力ディレクトリ名2を設定，取得する
        /// </summary>
        /// <value></value>
        public string Dir2
        {
            get { return m_strDir2; }
            set { m_strDir2 = value; }
        }

        /// <summary>
        /// 出力ファイル名2を設定，取得する
        /// </summary>
        /// <value></value>
        public string FileName2
        {
            get { return m_strFileName2; }
            set { m_strFileName2 = value; }
        }

        /// <summary>
        /// 交差点ノードを出力するかどうか設定，取得する
        /// </summary>
        /// <value></value>
        public bool Output_Node
        {
            get { return m_blnOutput_Node; }
            set { m_blnOutput_Node = value; }
        }

        /// <summary>
        /// アクセスポイントを出力するかどうか設定，取得する
        /// </summary>
        /// <value></value>
        public bool Output_AccessPoint
        {
            get { return m_blnOutput_AccessPoint; }
            set { m_blnOutput_AccessPoint = value; }
        }

        /// <summary>
        /// 非アクセスポイントを出力するかどうか設定，取得する
        /// </summary>
        /// <value></value>
        public bool Output_NonAccessPoint
        {
            get { return m_blnOutput_NonAccessPoint; }
            set { m_blnOutput_NonAccessPoint = value; }
        }

        /// <summary>
        /// 境界点を出力するかどうか設定，取得する
        /// </summary>
        /// <value></value>
        public bool Output_BoundaryPoint
        {
            get { return m_blnOutput_BoundaryPoint; }
            set { m_blnOutput_BoundaryPoint = value; }
        }

        /// <summary>
        /// バンド幅[m]を設定，取得する
        /// </summary>
        /// <value></value>
        public double BandWidth
        {
            get { return m_dblBandWidth; }
            set { m_dblBandWidth = value; }
        }

        /// <summary>
        /// メッシュサイズ[m]を設定，取得する
        /// </summary>
        /// <value></value>
        public double CellWidth
        {
            get { return m_dblCellWidth; }
            set { m_dblCellWidth = value; }
        }

        /// <summary>
        /// カーネル関数の種類を設定，取得する
        /// </summary>
        /// <value>0：平均値算出のための関数（標準）
        /// 1：General発生率対応のための関数</value>
        public int Kernel
        {
            get { return m_intKernel; }
            set { m_intKernel = value; }
        }

        /// <summary>
        /// バンド幅の調整方法を設定，取得する
        /// </summary>
        /// <value>0：指定したバンド幅を使用する
        /// 1：境界点の最大値を使用して，指定したバンド幅が境界点を含むように調整する</value>
        public int Continuous
        {
            get { return m_intContinuous; }
            set { m_intContinuous = value; }
        }

        #endregion


        //------------------------------------------------------------------------------------
        //	IKernelDensity メソッド
        //------------------------------------------------------------------------------------
        #region メソッド

        /// <summary>
        /// レイヤ名コンボボックスにマップ上のネットワークレイヤ名をセットする
        /// </summary>
        /// <param name="cboBox">コンボボックス</param>
        public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
        {
            // Offers only polyline layers of the focus map as network candidates.
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPolyline, m_pMap);
        }

        /// <summary>
        /// 3Dチェックボックスにチェック状態をセットする
        /// </summary>
        /// <param name="chkBox">チェックボックス</param>
        /// <param name="strLayerName">レイヤ名</param>
        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
        {
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
        }

        /// <summary>
        /// レイヤ名コンボボックスにマップ上の点レイヤ名をセットする
        /// </summary>
        /// <param name="cboBox">コンボボックス</param>
        public void SetPointLayerNameToComboBox(ComboBox cboBox)
        {
            // Offers only point layers of the focus map as reference point candidates.
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPoint, m_pMap);
        }

        /// <summary>
        /// フィールド名コンボボックスにマップ上の数値フィールド名をセットする
        /// </summary>
        /// <param name="cboBox">コンボボックス</param>
        /// <param name="strLayerName">レイヤ名</param>
        /// <param name="intFieldType">フィールド型フィルタ</param>
        public void SetFieldNameToComboBox(ComboBox cboBox, string strLayerName, int intFieldType)
        {
            // intFieldType is forwarded unchanged as the filter.
            cmmnArcMap.SetFieldNameToComboBox(cboBox, strLayerName, m_pMap, intFieldType);
        }

        /// <summary>
        /// フィールド名コンボボックスにマップ上の論理長フィールド名をセットする
        /// </summary>
        /// <param name="cboBox">コンボボックス</param>
        /// <param name="strLayerName">レイヤ名</param>
        public void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, string strLayerName)
        {
            cmmnArcMap.SetLogicalLengthFieldNameToComboBox(cboBox, strLayerName, m_pMap);
        }

        /// <summary>
        /// Kernel密度関数計算を実行する
        /// </summary>
        /// <returns>true:正常終了
        /// false:異常終了</returns>
        public bool Excecute()
        {
            // 出力レイヤの存在チェック
            if (cmmnArcMap.IsExistsLayer(m_strDir1, m_strFileName1, m_pMap))
                return false;

            // The point output is checked only when it will be written. An existing output ends
            // the run before the progress bar or SNAPLib instance exists.
            if (m_strDir2 != "")
            {
                if (cmmnArcMap.IsExistsLayer(m_strDir2, m_strFileName2, m_pMap))
                    return false;
            }


            IStatusBar pStatusBar = m_pApp.StatusBar;
            IStepProgressor pStepProgressor = pStatusBar.ProgressBar;
            // Progress is reset to 0; each StepProgressBar call advances it by the step of 10
            // given to ShowProgressBar.
            pStepProgressor.Position = 0;

            // The upper bound is 10 higher when a point shapefile will also be written.
            int intMaxcount = 90;
            if (m_strDir2 == "")
                intMaxcount = 80;

            pStatusBar.ShowProgressBar(Properties.Resources.MSG_194, 0, intMaxcount, 10, true);
            pStatusBar.StepProgressBar();
            pStatusBar.set_Message(0, Properties.Resources.MSG_195);

            // A single SNAPLib instance holds all state for this run and is disposed in finally on
            // every exit from the try.
            SNAPLib.SNAPLib clsSL = new SNAPLib.SNAPLib();
            System.Windows.Forms.DialogResult answer;

            // Steps run in this order: boundary, network, consistency check, access points,
            // reference points, density, output. Any failing step returns false, and the finally
            // block cleans up.
            try
            {
                // --------------------------------------------------
                // ネットワークの作成・設定
                // --------------------------------------------------

                // 境界座標取得
                if (!(cmmnArcMap.SetBoundary(m_strNetwork_Layer,
                    m_strBasicPoint_Layer, "", m_dblBasicPoint_Buffer, 0.0,
                    m_pMap, clsSL)))
                    return false;


                // ネットワーク設定
                if (!(cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer,
                    m_strNetwork_GroupNoField, m_strNetwork_LogicalLenFld,
                    m_strDirectedField, m_intDirection, m_pMap, clsSL)))
                    return false;


                // ネットワーク整合性チェック
                if (!(clsSL.CheckNetwork()))
                {
                    answer = System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_96,
                        "Warning", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                    // Yes continues with the accessible links. No writes the classified links to
                    // the WARNING shapefile and stops. Cancel stops. Both stopping paths call
                    // CheckNetwork_Abort.
                    switch (answer)
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            // アクセス可能リンクのみ計算
                            clsSL.CheckNetwork_Continue();
                            break;
                        case System.Windows.Forms.DialogResult.No:
                            // いったんアクセス不可能な評価をうけたリンクを出力
                            clsSL.CheckNetwork_ClassifyNetwork();
                            shpSegment pShpW = new shpSegment(m_strDir1, m_strFileNameWarning, clsSL);
                            // If the warning shapefile cannot be created, the run ends without
                            // CheckNetwork_Abort.
                            if (!(pShpW.Create(0)))
                                return false;

                            pStatusBar.StepProgressBar();
                            pStatusBar.set_Message(0, Properties.Resources.MSG_196);
                            // The last argument is true here but false in amInterpolation; the
                            // same difference appears for the Average layer below.
                            pShpW.AddLayer("AcsPntID",m_pMxDocument,
                                SegmentRendererType.UniqueValueRenderer, true);

                            // Abort follows the layer write, so the classified links stay in clsSL
                            // while pShpW reads them.
                            clsSL.CheckNetwork_Abort();
                            return false;
                        case System.Windows.Forms.DialogResult.Cancel:
                            clsSL.CheckNetwork_Abort();
                            return false;
                    }
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_197);

                // アクセスポイント作成
                if (!(clsSL.CreateIndex()))
                {
                    // A failed access point build gets its own message and ends the run before
                    // reference points are loaded.
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_97,
                        "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }


                // --------------------------------------------------
                // 基準地点データの作成・設定
                // --------------------------------------------------

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_198);

                // This SetPoint overload takes no observed value field, so only the layer, group
                // field and buffer go into clsSL.
                if (!(cmmnArcMap.SetPoint(m_strBasicPoint_Layer, m_strBasicPoint_GroupNoField,
                    m_dblBasicPoint_Buffer, m_pMap, clsSL)))
                    return false;


                // --------------------------------------------------
                // Kernel密度関数計算
                // --------------------------------------------------

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_199);

                // Argument order is Continuous, Kernel, BandWidth, CellWidth; the first two are
                // both int, so swapping them would still compile.
                if (!(clsSL.CalcKernelDensity(m_intContinuous, m_intKernel, m_dblBandWidth, m_dblCellWidth)))
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_98,
                        "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }


                // --------------------------------------------------
                // 結果出力
                // --------------------------------------------------

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_200);

                // リンク
                shpSegment pShp1 = new shpSegment(m_strDir1, m_strFileName1, clsSL);
                // UseValueToZ = 1 asks the link shapefile to use the computed value for z; the
                // layer is added with class breaks on Average.
                pShp1.UseValueToZ = 1;
                if (!(pShp1.Create(0, 1)))
                    return false;
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_201);
                pShp1.AddLayer("Average",m_pMxDocument, SegmentRendererType.ClassBreaksRenderer, true);

                // 点
                if (m_strDir2 != "")
                {
                    // The point shapefile is built only when Dir2 is set; the copied flags choose
                    // which point kinds it contains.
                    pStatusBar.StepProgressBar();
                    pStatusBar.set_Message(0, Properties.Resources.MSG_202);
                    shpPoint pShp2 = new shpPoint(m_strDir2, m_strFileName2, clsSL);
                    pShp2.Output_Node = m_blnOutput_Node;
                    pShp2.Output_AccessPoint = m_blnOutput_AccessPoint;
                    pShp2.Output_NonAccessPoint = m_blnOutput_NonAccessPoint;
                    pShp2.Output_BoundaryPoint = m_blnOutput_BoundaryPoint;
                    pShp2.UseValueToZ = 1;
                    if (!(pShp2.Create()))
                        return false;

                    pStatusBar.StepProgressBar();
                    pStatusBar.set_Message(0, Properties.Resources.MSG_203);
                    // Layer names for the four point kinds, in the order node, access point, cell
                    // point, boundary point.
                    pShp2.AddLayer(m_pMxDocument, "Node", 
                        "AccessPoint", "CellPoint", "BoundaryPoint");
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_218);
                // Shown only after every requested output has been created and added.
                System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_109,
                    "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return true;
            }
            catch (Exception e)
            {
                // Exceptions from ArcObjects or SNAPLib become a message box and false; the
                // finally block still runs.
                System.Windows.Forms.MessageBox.Show(e.Message,
                    "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // Runs on every exit from the try, hiding the bar before clsSL is released.
                pStatusBar.HideProgressBar();

                // SNAPLibインスタンスの解放
                clsSL.Dispose();
            }
        }
        #endregion

    }

}
