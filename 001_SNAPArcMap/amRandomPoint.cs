/*
 * Generates a chosen number of random points on a line network from the focused ArcMap map, saves
 * them as a point shapefile and adds it to the map. A caller sets the parameters through the
 * properties, may fill the UI with the layer and field helpers, and then calls Excecute. Excecute
 * returns false at once when cmmnArcMap.IsExistsLayer reports the output name as present.
 * Otherwise it drives one SNAPLib instance through boundary, network, structure check, index and
 * point generation, then writes and adds the shapefile. It returns false at the first step that
 * fails.
 */
using System;
using System.Windows.Forms;
using SNAPLib;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using SNAP_ArcMap.Properties;

namespace SNAP_ArcMap
{
    /// <summary>
    /// 任意の点(IRandomPoint)を作成するクラス
    /// </summary>
    class amRandomPoint : IRandomPoint, INetwork, IDisposable
    {
        /// <summary>
        /// Application handle, used in Excecute for its status bar and progress bar.
        /// </summary>
        private IApplication m_pApp = null;
        private IMxDocument m_pMxDocument = null;
        /// <summary>
        /// Map captured once at construction and used by every helper and by every step of
        /// Excecute.
        /// </summary>
        private IMap m_pMap = null;

        //動的パラメータ
        private bool m_blnNetwork_3D;
        private string m_strNetwork_Layer;
        private string m_strNetwork_GroupNoField;
        private string m_strNetwork_LogicalLenFld;
        private string m_strDirectedField;
        /// <summary>
        /// Direction value passed to SetNetwork when the network is built.
        /// </summary>
        private int m_intDirection;
        /// <summary>
        /// Dir1 and FileName1 name the random point shapefile and are checked for an existing layer
        /// first; Dir1 also receives the warning shapefile.
        /// </summary>
        private string m_strDir1;
        private string m_strFileName1;
        private string m_strDir2;
        private string m_strFileName2;
        private bool m_blnOutput_Node;
        private bool m_blnOutput_AccessPoint;
        private bool m_blnOutput_NonAccessPoint;
        private bool m_blnOutput_BoundaryPoint;
        /// <summary>
        /// Number of points passed to GenerateRandomPoints; it starts at 0 and is not checked in
        /// this class.
        /// </summary>
        private int m_intRandomPointCount;

        /// <summary>
        /// Fixed base name of the warning shapefile written into Dir1 when the user answers No to
        /// the network check.
        /// </summary>
        private string m_strFileNameWarning = "WARNING";


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pApp">IApplication</param>
        public amRandomPoint(IApplication pApp)
        {
            m_pApp = pApp;
            // The cast throws InvalidCastException for a non-ArcMap document; the focus map is
            // read once here.
            m_pMxDocument = (IMxDocument)m_pApp.Document;
            m_pMap = m_pMxDocument.ActiveView.FocusMap;

            //動的パラメータ
            m_blnNetwork_3D = false;
            // Parameters start empty, false or zero and are passed on unchecked by Excecute, so
            // the caller sets them first.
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
            m_intRandomPointCount = 0;
        }


        /// <summary>
        /// デストラクタ
        /// </summary>
        public void Dispose()
        {

        }


        public bool Network_3D
        {
            get { return m_blnNetwork_3D; }
            set { m_blnNetwork_3D = value; }
        }


        public string Network_Layer
        {
            get { return m_strNetwork_Layer; }
            set { m_strNetwork_Layer = value; }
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


        public int RandomPointCount
        {
            get { return m_intRandomPointCount; }
            set { m_intRandomPointCount = value; }
        }


        /// <summary>
        /// 対象ネットワークレイヤ名をコンボボックに設定
        /// </summary>
        /// <param name="cboBox">ComboBox</param>
        public void SetNetworkLayerNameToComboBox(ComboBox cboBox)
        {
            // Lists only polyline layers, the candidates for the network layer.
            cmmnArcMap.SetLayerNameToComboBox(cboBox, esriGeometryType.esriGeometryPolyline, m_pMap);
            return;
        }


        /// <summary>
        /// 3Dリンクチェックボックスを設定(3D shpがあるとTrueを設定)
        /// </summary>
        /// <param name="chkBox">CheckBox</param>
        /// <param name="strLayerName">レイヤ名</param>
        public void Set3DCheckBox(CheckBox chkBox, string strLayerName)
        {
            cmmnArcMap.Set3DCheckBox(chkBox, strLayerName, m_pMap);
            return;
        }


        /// <summary>
        /// 対象フィールド名をコンボボックに設定
        /// </summary>
        /// <param name="cboBox">ComboBox</param>
        /// <param name="strLayerName">対象レイヤ名</param>
        /// <param name="intFieldType">フィールド種別(0:All, 1:Integer, 2:Double)</param>
        public void SetFieldNameToComboBox(ComboBox cboBox, string strLayerName, int intFieldType)
        {
            cmmnArcMap.SetFieldNameToComboBox(cboBox, strLayerName, m_pMap, intFieldType);
            return;
        }


        /// <summary>
        /// 対象フィールド論理長名をコンボボックに設定
        /// </summary>
        /// <param name="cboBox">ComboBox</param>
        /// <param name="strLayerName">対象レイヤ名</param>
        public void SetLogicalLengthFieldNameToComboBox(ComboBox cboBox, string strLayerName)
        {
            cmmnArcMap.SetLogicalLengthFieldNameToComboBox(cboBox, strLayerName, m_pMap);
            return;
        }


        /// <summary>
        /// 実行
        /// </summary>
        /// <returns>成否(True:成功, False:エラー)</returns>
        public bool Excecute()
        {
            //重複ファイルが存在すると正常に出力できないので、nodeファイルの存在確認を行う
            if (cmmnArcMap.IsExistsLayer(m_strDir1, m_strFileName1, m_pMap))
            {
                // This return comes before the progress bar is shown and before SNAPLib is
                // created, so nothing needs cleaning up; this method shows no message here.
                return false;
            }

            //ステータスバー
            IStatusBar pStatusBar = m_pApp.StatusBar;

            IStepProgressor pStepProgressor = pStatusBar.ProgressBar;
            pStepProgressor.Position = 0;

            // One SNAPLib instance holds the network, the index and the generated points for every
            // later step. It is created outside the try block so the finally block can dispose of
            // it.
            SNAPLib.SNAPLib pSNAPLib = new SNAPLib.SNAPLib();

            try
            {
                // The bar runs from 0 to 50 in steps of 10 and advances once before each stage
                // below.
                pStatusBar.ShowProgressBar(Resources.MSG_224, 0, 50, 10, true);

                //処理時間短縮のためにバッファ距離を計算
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Resources.MSG_225);

                // Only the network layer is given: both point layer names are empty and both
                // buffers are 0, because this run loads no point layers.
                if (cmmnArcMap.SetBoundary(m_strNetwork_Layer, "", "", 0, 0, m_pMap, pSNAPLib) == false)
                {
                    return false;
                }

                //対象ネットワーク
                if (cmmnArcMap.SetNetwork(m_blnNetwork_3D, m_strNetwork_Layer, m_strNetwork_GroupNoField, m_strNetwork_LogicalLenFld, 
                    m_strDirectedField, m_intDirection, m_pMap, pSNAPLib) == false)
                {
                    return false;
                }

                //ネットワークの構造が正しいかチェック
                if (pSNAPLib.CheckNetwork() == false)
                {
                    // Yes carries on despite the failed check, No writes a warning shapefile and
                    // stops, and Cancel aborts and stops.
                    DialogResult pDialogResult = MessageBox.Show(Resources.MSG_111, "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    switch (pDialogResult)
                    {
                        case DialogResult.Yes:
                            pSNAPLib.CheckNetwork_Continue();
                            break;
                        case DialogResult.No:
                            //All lineが同一レイヤにあるケース(リンクの途中に頂点がない)
                            pSNAPLib.CheckNetwork_ClassifyNetwork();

                            //警告シェープ作成
                            shpSegment pShpSegment = new shpSegment(m_strDir1, m_strFileNameWarning, pSNAPLib);
                            // Create(0) writes segments from pSNAPLib into the WARNING shapefile
                            // in Dir1; on failure the method returns false at once.
                            if (pShpSegment.Create(0) == false)
                            {
                                return false;
                            }

                            //ステータスバー
                            pStatusBar.StepProgressBar();
                            pStatusBar.set_Message(0, Properties.Resources.MSG_226);

                            //シェープファイルをマップに組み込み
                            pShpSegment.AddLayer("AcsPntID", m_pMxDocument, SegmentRendererType.UniqueValueRenderer, false);

                            // Abort follows adding the warning layer, and the run ends with false,
                            // so no random points are generated.
                            pSNAPLib.CheckNetwork_Abort();

                            return false;
                        case DialogResult.Cancel:
                            pSNAPLib.CheckNetwork_Abort();
                            return false;
                    }
                }

                //ツリーを作成
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Resources.MSG_227);

                // Points are generated only after the index has been built; on failure an error
                // box is shown and the run ends.
                if (pSNAPLib.CreateIndex() == false) 
                {
                    MessageBox.Show(Properties.Resources.MSG_112, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                //ランダム点を生成
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Resources.MSG_228);

                // The point count comes straight from RandomPointCount; on false an error box is
                // shown and the run ends.
                if (pSNAPLib.GenerateRandomPoints(m_intRandomPointCount) == false)
                {
                    MessageBox.Show(Properties.Resources.MSG_113, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                //シェープファイル作成
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Resources.MSG_229);

                //ランダム点シェープ作成
                shpRandomPoint pShpRandomPoint = new shpRandomPoint(m_strDir1, m_strFileName1, pSNAPLib);
                // shpRandomPoint reads the generated points from the same SNAPLib instance, so it
                // has to be written here, before the finally block disposes of that instance.
                if (pShpRandomPoint.Create() == false)
                {
                    return false;
                }

                //シェープファイルをマップに組み込み
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Resources.MSG_230);

                // The result of AddLayer is not checked, so the run goes on to the success
                // message.
                pShpRandomPoint.AddLayer(m_pMxDocument);

                //ステータスバー
                pStatusBar.StepProgressBar();
                pStatusBar.set_Message(0, Properties.Resources.MSG_218);

                MessageBox.Show(Resources.MSG_109, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return true;
            }
            catch(Exception ex)
            {
                // Any exception from the steps above is shown as a message box and turned into
                // false; the finally block still hides the bar and disposes of SNAPLib.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            finally
            {
                //ステータスバー
                pStatusBar.HideProgressBar();

                //プロセスを終了
                pSNAPLib.Dispose();
            }
        }
    }
}
