/*
 * Runs polygon detection on a line network layer in the current ArcMap map and writes the result
 * as a shapefile, which is then added back to the map. A caller first fills the settings through
 * the properties, often with the combo-box helpers that list polyline layers, point layers and
 * fields of the focus map, and then calls Excecute. Excecute loads boundary and network data into
 * one SNAPLib instance and asks it to detect polygons. It then hands that same instance to
 * shpSegment, which writes and displays the output. Progress shows on the ArcMap status bar, and
 * every exit from the try block hides the bar and disposes the SNAPLib instance.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Polygon分析を行うクラス
    /// </summary>
    internal class amPolygon : INetwork, IDisposable
    {
        /// <summary>
        /// Host application; Excecute takes the status bar from here, so progress shows in the
        /// window that created this object.
        /// </summary>
        private IApplication m_pApp;

        /// <summary>
        /// Kept so AddLayer can put the output layer into this document.
        /// </summary>
        private IMxDocument m_pMxDocument;

        /// <summary>
        /// Captured once in the constructor from the document's active view, so layer lookups and
        /// lists keep using this map even if the user later switches the focus map.
        /// </summary>
        private IMap m_pMap;

        //Netwok
        private bool m_blnNetwork_3D;     //3D属性
        /// <summary>
        /// Name of the polyline layer passed to both SetBoundary and SetNetwork in Excecute.
        /// </summary>
        private string m_strNetwork_Layer; //ネット ワークレ イヤ

        //Network GP
        private string m_strNetwork_GroupNoField;  //グループ番号

        //Network LL
        private string m_strNetwork_LogicalLenFld;  //論理リンク長格納フィールド


        //Directed
        private string m_strDirectedField;          //方向
        /// <summary>
        /// Passed unchanged to SetNetwork together with the direction field; 0 is the starting
        /// value.
        /// </summary>
        private int m_intDirection;                 //入出力可

        //Polygon
        //Data1
        private string m_strDir1;                   //フォルダ
        /// <summary>
        /// Folder and file name of set 1 give the path of the output shapefile, and Excecute stops
        /// at once if a layer for that path is already in the map.
        /// </summary>
        private string m_strFileName1;              //ファイル名

        //Data2
        private string m_strDir2;                   //フォルダ
        private string m_strFileName2;              //ファイル名

        //Data3
        private string m_strDir3;                   //フォルダ
        private string m_strFileName3;              //ファイル名

        private bool m_blnOutput_Node;              //節点[グループ番号=0]
        private bool m_blnOutput_AccessPoint;       //中心点（アクセス点あり）
        private bool m_blnOutput_NonAccessPoint;    //中心点（アクセス点なし）
        private bool m_blnOutput_BoundaryPoint;     //境界生成点

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pApp"></param>
        public amPolygon(IApplication pApp)
        {
            m_pApp = pApp;

            // The cast expects an ArcMap document; any other document type throws
            // InvalidCastException here and the object is never built.
            m_pMxDocument = (IMxDocument)m_pApp.Document;
            m_pMap = m_pMxDocument.ActiveView.FocusMap;

            //Netwok
            m_blnNetwork_3D = false;     //3D属性
            m_strNetwork_Layer = "";     //ネット ワークレ イヤ

            //Network GP
            m_strNetwork_GroupNoField = "";  //グループ番号

            //Network LL
            m_strNetwork_LogicalLenFld = "";   //論理リンク長格納フィールド

            //Directed
            m_strDirectedField = "";           //方向
            m_intDirection = 0;                //入出力可

            //Polygon
            //Data1
            m_strDir1 = "";                   //フォルダ
            m_strFileName1 = "";              //ファイル名

            //Data2
            m_strDir2 = "";                   //フォルダ
            m_strFileName2 = "";              //ファイル名

            //Data3
            m_strDir3 = "";                   //フォルダ
            m_strFileName3 = "";              //ファイル名

            m_blnOutput_Node = false;        //節点[グループ番号=0]
            m_blnOutput_AccessPoint = false; //中心点（アクセス点あり）
            m_blnOutput_NonAccessPoint = false; //中心点（アクセス点なし）
            m_blnOutput_BoundaryPoint = false; //境界生成点
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
        }

        #region プロパティ（Network）
        /// <summary>
        /// 3Dに設定
        /// </summary>
        public bool Network_3D
        {
            // Plain backing-field accessors with no checks on set, so Excecute receives whatever
            // the caller stored, including empty strings.
            get { return m_blnNetwork_3D; }

            set { m_blnNetwork_3D = value; }
        }

        /// <summary>
        /// ネットワークレイヤー
        /// </summary>
        public string Network_Layer
        {
            get { return m_strNetwork_Layer; }

            set { m_strNetwork_Layer = value; }
        }

        #endregion

        #region プロパティ（Network／グループ番号）
        /// <summary>
        /// グループ番号
        /// </summary>
        public string Network_GroupNoField
        {
            get { return m_strNetwork_GroupNoField; }

            set { m_strNetwork_GroupNoField = value; }
        }
        #endregion

        #region プロパティ（Network／論理リンク長）
        /// <summary>
        /// 論理リンク長
        /// </summary>
        public string Network_LogicalLengthField
        {
            get { return m_strNetwork_LogicalLenFld; }

            set { m_strNetwork_LogicalLenFld = value; }
        }

        #endregion

        #region プロパティ（Network／方向）
        /// <summary>
        /// 方向
        /// </summary>
        public string DirectedField
        {
            get { return m_strDirectedField; }

            set { m_strDirectedField = value; }
        }
        /// <summary>
        /// 方向条件
        /// </summary>
        public int Direction
        {
            // Any integer is accepted and forwarded as is to SetNetwork.
            get { return m_intDirection; }
            set { m_intDirection = value; }
        }
        #endregion

        #region プロパティ（データ設定－１（シェープファイル））

        /// <summary>
        /// フォルダ
        /// </summary>
        public string Dir1
        {
            // Excecute reads these at call time for both the existence check and the shapefile
            // path, so they must be set before it runs.
            get { return m_strDir1; }
            set { m_strDir1 = value; }
        }
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName1
        {
            get { return m_strFileName1; }
            set { m_strFileName1 = value; }
        }

        #endregion

        #region プロパティ（データ設定－２（シェープファイル））

        /// <summary>
        /// フォルダ
        /// </summary>
        public string Dir2
        {
            get { return m_strDir2; }
            set { m_strDir2 = value; }
        }
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName2
        {
            get { return m_strFileName2; }
            set { m_strFileName2 = value; }
        }

        #endregion

        #region プロパティ（データ設定－３（シェープファイル））

        /// <summary>
        /// フォルダ
        /// </summary>
        public string Dir3
        {
            get { return m_strDir3; }
            set { m_strDir3 = value; }
        }
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName3
        {
            get { return m_strFileName3; }
            set { m_strFileName3 = value; }
        }

        #endregion

        #region プロパティ（データ作成）
        /// <summary>
        /// 節点[グループ番号=0]作成
        /// </summary>
        public bool Output_Node
        {
            get { return m_blnOutput_Node; }
            set { m_blnOutput_Node = value; }
        }

        /// <summary>
        /// 中心点（アクセス点あり）作成
        /// </summary>
        public bool Output_AccessPoint
        {
            get { return m_blnOutput_AccessPoint; }
            set { m_blnOutput_AccessPoint = value; }
        }

        /// <summary>
        /// 中心点（アクセス点なし）作成
        /// </summary>
        public bool Output_NonAccessPoint
        {
            get { return m_blnOutput_NonAccessPoint; }
            set { m_blnOutput_NonAccessPoint = value; }
        }

        /// <summary>
        /// 境界生成点作成
        /// </summary>
        public bool Output_BoundaryPoint
        {
            get { return m_blnOutput_BoundaryPoint; }
            set { m_blnOutput_BoundaryPoint = value; }
        }

        #endregion

        /// <summary>
        /// ネットワークレイヤーリストセット
        /// </summary>
        public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
        {
            // Lists only polyline layers of the captured map, because the network layer must hold
            // lines.
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPolyline, m_pMap);
        }

        /// <summary>
        /// 3Dチェックボックスのセットとビジブル設定
        /// </summary>
        /// <param name="chkBox">3Dチェックボックスオブジェクト</param>
        /// <param name="strLayerName">ポリゴン-点レイヤ－名称</param>
        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
        {
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
        }

        #region セット処理（点レイヤー）
        /// <summary>
        /// 点レイヤーリストセット
        /// </summary>
        public void SetPointLayerNameToComboBox(ComboBox cboBox)
        {
            // Uses the same listing helper as the network list, filtered to point geometry
            // instead.
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPoint, m_pMap);
        }
        #endregion

        #region セット処理（フィールドリスト）
        /// <summary>
        /// フィールドリストセット
        /// </summary>
        public void SetFieldNameToComboBox(ComboBox cboBox, string strLayerName, int intFieldType)
        {
            // intFieldType goes unchanged to the shared helper together with the captured map.
            cmmnArcMap.SetFieldNameToComboBox(cboBox, strLayerName, m_pMap, intFieldType);
        }
        #endregion

        #region セット処理（論理リンク長フィールドリスト）
        /// <summary>
        /// 論理リンク長フィールドリストセット
        /// </summary>
        public void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, string strLayerName)
        {
            cmmnArcMap.SetLogicalLengthFieldNameToComboBox(cboBox, strLayerName, m_pMap);
        }
        #endregion

        #region オーバーライド（Excecute）
        /// <summary>
        /// Excecute
        /// </summary>
        public bool Excecute()
        {
            //出力先レイヤーが既に存在する場合は中止
            if (cmmnArcMap.IsExistsLayer(m_strDir1, m_strFileName1, m_pMap))
            {
                // Returns before the progress bar is shown and before SNAPLib is created, so
                // nothing needs cleaning up on this path and no message is shown here.
                return false;
            }

            //返却用ステータスバー
            IStatusBar pStatusBar = m_pApp.StatusBar;
            // The position is reset to 0 before the bar is shown, so the steps below start from
            // empty.
            IStepProgressor pStepProgressor = pStatusBar.ProgressBar;

            //初期化
            pStepProgressor.Position = 0;

            // Created outside the try so the finally block can always dispose it; an exception
            // from this constructor is not caught here and leaves the method.
            SNAPLib.SNAPLib loSNAP = new SNAPLib.SNAPLib();

            try
            {
                //初期化
                pStatusBar.ShowProgressBar(Properties.Resources.MSG_219, 0, 40, 10, true);
                // The bar runs from 0 to 40 in steps of 10. A successful run makes four
                // StepProgressBar calls: here, after the network load, after detection and after
                // the shapefile is written. It therefore ends at 40.
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_220);

                bool flg;

                //ポイント位置格納領域作成
                flg = cmmnArcMap.SetBoundary(m_strNetwork_Layer, "", "", 0, 0, m_pMap, loSNAP);

                // A false result ends the run with false; the finally block still hides the bar
                // and disposes loSNAP.
                if (!flg)
                {
                    return false;
                }

                // Runs after SetBoundary on the same loSNAP instance, so both loads are in place
                // before DetectPolygon works on them.
                flg = cmmnArcMap.SetNetwork(m_blnNetwork_3D,
                                            m_strNetwork_Layer,
                                            m_strNetwork_GroupNoField,
                                            m_strNetwork_LogicalLenFld,
                                            m_strDirectedField,
                                            m_intDirection,
                                            m_pMap,
                                            loSNAP);

                if (!flg)
                {
                    return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_221);

                //処理
                if (!loSNAP.DetectPolygon())
                {
                    //エラーメッセージ表示
                    MessageBox.Show(Properties.Resources.MSG_110, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // This is the only false return in the try that shows its own message in this
                    // method; the other false returns show none here.
                    return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_222);

                //ポリゴン生成
                shpSegment loShp1 = new shpSegment(m_strDir1,
                                            m_strFileName1,
                                            loSNAP);
                // Writes from the loSNAP instance after DetectPolygon has succeeded; a false
                // result from Create ends the run without adding a layer.
                if (!loShp1.Create(0))
                {
                    return false;
                }

                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_223);
                //生成したシェープファイルを画面に表示
                loShp1.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);

                return true;
            }
            catch (Exception ex)
            {
                //エラーメッセージ表示
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Any exception from the steps above, including ArcObjects calls, is shown as its
                // message text and becomes a false result instead of reaching the caller.
                return false;
            }
            finally
            {
                // Runs on every return from the try, successful or not, so the bar never stays
                // visible after Excecute ends.
                pStatusBar.HideProgressBar();

                //開放
                loSNAP.Dispose();
            }
        }
        #endregion
    }
}
