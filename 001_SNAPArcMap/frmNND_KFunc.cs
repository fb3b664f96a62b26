/*
 * Collects the settings an INND_KFunc analysis needs from a dialog and hands them to that object,
 * which does the work when its Excecute method is called. The constructor seeds three output paths
 * from a default folder read through PSControlRegister. The load handler fills the layer combo
 * boxes and closes the form if none are available. The execute handler checks each input in turn,
 * copies each accepted value onto m_NND_KFunc, and stops at the first rejected one, so only a full
 * pass reaches Excecute. The three save buttons let the user pick each output file and store its
 * folder back as the new default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration.Install;

using ESRI.ArcGIS.ADF.COMSupport;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;


namespace SNAP_ArcMap
{
    /// <summary>
    /// Nearest Neighbor Distance and K-Function ダイアログのクラス
    /// </summary>
    public class frmNND_KFunc : frmbaseBasicPoint
    {
        /// <summary>
        /// Analysis object used by the handlers: the load handler asks it for the caption and the
        /// layer lists, and the execute handler writes each validated setting onto it before
        /// calling Excecute.
        /// </summary>
        private INND_KFunc m_NND_KFunc;

        #region ウィンドウフォーム デザイナで生成されたコード
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, so the designer components are
            // released only then, while the base class is disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);            
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNND_KFunc));
            this.btnSave3 = new System.Windows.Forms.Button();
            this.txtOutputPath3 = new System.Windows.Forms.TextBox();
            this.lblOutputPath3 = new System.Windows.Forms.Label();
            this.grpSimulation = new System.Windows.Forms.GroupBox();
            this.txtUpperLower = new System.Windows.Forms.TextBox();
            this.lblUpperLower = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.txtSimulationCount = new System.Windows.Forms.TextBox();
            this.lblSimulationCount = new System.Windows.Forms.Label();
            this.ckbOutputLog = new System.Windows.Forms.CheckBox();
            this.grpBasicPoint.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.grpSimulation.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBasicPoint
            // 
            resources.ApplyResources(this.grpBasicPoint, "grpBasicPoint");
            // 
            // cboBasicPoint_GroupNoField
            // 
            resources.ApplyResources(this.cboBasicPoint_GroupNoField, "cboBasicPoint_GroupNoField");
            // 
            // lblBasicPoint_GroupNoField
            // 
            resources.ApplyResources(this.lblBasicPoint_GroupNoField, "lblBasicPoint_GroupNoField");
            // 
            // cboBasicPoint_Layer
            // 
            resources.ApplyResources(this.cboBasicPoint_Layer, "cboBasicPoint_Layer");
            // 
            // lblBasicPoint_Layer
            // 
            resources.ApplyResources(this.lblBasicPoint_Layer, "lblBasicPoint_Layer");
            // 
            // lblBasicPoint_Buffer
            // 
            resources.ApplyResources(this.lblBasicPoint_Buffer, "lblBasicPoint_Buffer");
            // 
            // txtBasicPoint_Buffer
            // 
            resources.ApplyResources(this.txtBasicPoint_Buffer, "txtBasicPoint_Buffer");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // grpNetwork
            // 
            resources.ApplyResources(this.grpNetwork, "grpNetwork");
            // 
            // grpDirectedOption
            // 
            resources.ApplyResources(this.grpDirectedOption, "grpDirectedOption");
            // 
            // cboDirectedField
            // 
            resources.ApplyResources(this.cboDirectedField, "cboDirectedField");
            // 
            // cboNetwork_GroupNoField
            // 
            resources.ApplyResources(this.cboNetwork_GroupNoField, "cboNetwork_GroupNoField");
            // 
            // lblNetwork_GroupNoField
            // 
            resources.ApplyResources(this.lblNetwork_GroupNoField, "lblNetwork_GroupNoField");
            // 
            // cboNetwork_Layer
            // 
            resources.ApplyResources(this.cboNetwork_Layer, "cboNetwork_Layer");
            // 
            // lblNetwork_Layer
            // 
            resources.ApplyResources(this.lblNetwork_Layer, "lblNetwork_Layer");
            // 
            // grpOutputPath
            // 
            this.grpOutputPath.Controls.Add(this.ckbOutputLog);
            this.grpOutputPath.Controls.Add(this.btnSave3);
            this.grpOutputPath.Controls.Add(this.txtOutputPath3);
            this.grpOutputPath.Controls.Add(this.lblOutputPath3);
            resources.ApplyResources(this.grpOutputPath, "grpOutputPath");
            this.grpOutputPath.Controls.SetChildIndex(this.grpPointType, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath3, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath3, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave3, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.ckbOutputLog, 0);
            // 
            // txtOutputPath1
            // 
            resources.ApplyResources(this.txtOutputPath1, "txtOutputPath1");
            // 
            // lblOutputPath2
            // 
            resources.ApplyResources(this.lblOutputPath2, "lblOutputPath2");
            // 
            // lblOutputPath1
            // 
            resources.ApplyResources(this.lblOutputPath1, "lblOutputPath1");
            // 
            // btnSave2
            // 
            resources.ApplyResources(this.btnSave2, "btnSave2");
            this.btnSave2.Click += new System.EventHandler(this.btnSave2_Click);
            // 
            // btnSave1
            // 
            resources.ApplyResources(this.btnSave1, "btnSave1");
            this.btnSave1.Click += new System.EventHandler(this.btnSave1_Click);
            // 
            // txtOutputPath2
            // 
            resources.ApplyResources(this.txtOutputPath2, "txtOutputPath2");
            // 
            // grpPointType
            // 
            resources.ApplyResources(this.grpPointType, "grpPointType");
            // 
            // chkBoundaryPoint
            // 
            resources.ApplyResources(this.chkBoundaryPoint, "chkBoundaryPoint");
            // 
            // chkNonAccessPoint
            // 
            resources.ApplyResources(this.chkNonAccessPoint, "chkNonAccessPoint");
            // 
            // chkAccessPoint
            // 
            resources.ApplyResources(this.chkAccessPoint, "chkAccessPoint");
            // 
            // svFileDlg
            // 
            this.svFileDlg.OverwritePrompt = true;
            // 
            // cboNetwork_LogicalLenFld
            // 
            resources.ApplyResources(this.cboNetwork_LogicalLenFld, "cboNetwork_LogicalLenFld");
            // 
            // lblNetwork_LogicalLenFld
            // 
            resources.ApplyResources(this.lblNetwork_LogicalLenFld, "lblNetwork_LogicalLenFld");
            // 
            // chkNetwork_3D
            // 
            resources.ApplyResources(this.chkNetwork_3D, "chkNetwork_3D");
            // 
            // btnSave3
            // 
            this.btnSave3.Image = global::SNAP_ArcMap.Properties.Resources.openimg;
            resources.ApplyResources(this.btnSave3, "btnSave3");
            this.btnSave3.Name = "btnSave3";
            this.btnSave3.UseVisualStyleBackColor = true;
            this.btnSave3.Click += new System.EventHandler(this.btnSave3_Click);
            // 
            // txtOutputPath3
            // 
            resources.ApplyResources(this.txtOutputPath3, "txtOutputPath3");
            this.txtOutputPath3.Name = "txtOutputPath3";
            // 
            // lblOutputPath3
            // 
            resources.ApplyResources(this.lblOutputPath3, "lblOutputPath3");
            this.lblOutputPath3.Name = "lblOutputPath3";
            // 
            // grpSimulation
            // 
            this.grpSimulation.Controls.Add(this.txtUpperLower);
            this.grpSimulation.Controls.Add(this.lblUpperLower);
            this.grpSimulation.Controls.Add(this.txtInterval);
            this.grpSimulation.Controls.Add(this.lblInterval);
            this.grpSimulation.Controls.Add(this.txtSimulationCount);
            this.grpSimulation.Controls.Add(this.lblSimulationCount);
            resources.ApplyResources(this.grpSimulation, "grpSimulation");
            this.grpSimulation.Name = "grpSimulation";
            this.grpSimulation.TabStop = false;
            // 
            // txtUpperLower
            // 
            resources.ApplyResources(this.txtUpperLower, "txtUpperLower");
            this.txtUpperLower.Name = "txtUpperLower";
            // 
            // lblUpperLower
            // 
            resources.ApplyResources(this.lblUpperLower, "lblUpperLower");
            this.lblUpperLower.Name = "lblUpperLower";
            // 
            // txtInterval
            // 
            resources.ApplyResources(this.txtInterval, "txtInterval");
            this.txtInterval.Name = "txtInterval";
            // 
            // lblInterval
            // 
            resources.ApplyResources(this.lblInterval, "lblInterval");
            this.lblInterval.Name = "lblInterval";
            // 
            // txtSimulationCount
            // 
            resources.ApplyResources(this.txtSimulationCount, "txtSimulationCount");
            this.txtSimulationCount.Name = "txtSimulationCount";
            // 
            // lblSimulationCount
            // 
            resources.ApplyResources(this.lblSimulationCount, "lblSimulationCount");
            this.lblSimulationCount.Name = "lblSimulationCount";
            // 
            // ckbOutputLog
            // 
            resources.ApplyResources(this.ckbOutputLog, "ckbOutputLog");
            this.ckbOutputLog.Name = "ckbOutputLog";
            this.ckbOutputLog.UseVisualStyleBackColor = true;
            // 
            // frmNND_KFunc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSimulation);
            this.Name = "frmNND_KFunc";
            this.Load += new System.EventHandler(this.frmNND_KFunc_Load);
            this.Controls.SetChildIndex(this.grpOutputPath, 0);
            this.Controls.SetChildIndex(this.grpBasicPoint, 0);
            this.Controls.SetChildIndex(this.grpNetwork, 0);
            this.Controls.SetChildIndex(this.btnExecute, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.grpSimulation, 0);
            this.grpBasicPoint.ResumeLayout(false);
            this.grpBasicPoint.PerformLayout();
            this.grpNetwork.ResumeLayout(false);
            this.grpDirectedOption.ResumeLayout(false);
            this.grpDirectedOption.PerformLayout();
            this.grpOutputPath.ResumeLayout(false);
            this.grpOutputPath.PerformLayout();
            this.grpPointType.ResumeLayout(false);
            this.grpPointType.PerformLayout();
            this.grpSimulation.ResumeLayout(false);
            this.grpSimulation.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Third output row (path box, label and browse button), added by this form to the
        /// inherited grpOutputPath beside the two output rows it already holds.
        /// </summary>
        protected System.Windows.Forms.Button btnSave3;
        protected System.Windows.Forms.TextBox txtOutputPath3;
        protected System.Windows.Forms.Label lblOutputPath3;
        /// <summary>
        /// Simulation group holding the simulation count, interval and upper/lower inputs that
        /// btnExecute_Click reads and checks.
        /// </summary>
        private System.Windows.Forms.GroupBox grpSimulation;
        private System.Windows.Forms.TextBox txtUpperLower;
        private System.Windows.Forms.Label lblUpperLower;
        private System.Windows.Forms.TextBox txtInterval;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.TextBox txtSimulationCount;
        private System.Windows.Forms.Label lblSimulationCount;
        /// <summary>
        /// When checked, FlgOutputLog is set to true on the analysis object just before Excecute.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbOutputLog;
        /// <summary>
        /// Default output base names without extension; the constructor and the save dialogs add
        /// ".csv" for the two result tables and ".R" for the graphics file.
        /// </summary>
        private string pvDefaultFileNameObservedValue = "LORDATORObservedValue";
        private string pvDefaultFileNameExpectedValue = "LORDATORExpectedValue";
        private string pvDefaultFileNameGraphics = "LORDATORGraphics";

        /// <summary>
        /// frmNND_KFunc クラスの新しいインスタンスを初期化します
        /// </summary>
        public frmNND_KFunc()
        {
            // Only builds the controls; m_NND_KFunc and the default output paths are assigned by
            // the other constructor alone.
            InitializeComponent(); //フォームの初期化
        }

        /// <summary>
        /// frmNND_KFunc クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="nnd_kfunc">最近隣ネイバー距離解析およびK関数クラス</param>
        public frmNND_KFunc(INND_KFunc nnd_kfunc) : base(nnd_kfunc)
        {
            // The controls must exist before the default paths below are written into the text
            // boxes.
            InitializeComponent(); //フォームの初期化

            m_NND_KFunc = nnd_kfunc; //インスタンスの格納

            //初期値設定
            TSControlRegister.PSControlRegister pPSControlRegister = new TSControlRegister.PSControlRegister();
            // The subkey is opened only long enough to read the default folder and is closed
            // straight after.
            pPSControlRegister.OpenSubKey();
            string strDefaultKey = pPSControlRegister.GetDefaultKey();
            pPSControlRegister.CloseSubKey();

            // Each default path is folder + separator + base name + extension; for example a
            // default folder of C:\out gives C:\out\LORDATORObservedValue.csv here.
            txtOutputPath1.Text = strDefaultKey + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameObservedValue + ".csv";
            txtOutputPath2.Text = strDefaultKey + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameExpectedValue + ".csv";
            txtOutputPath3.Text = strDefaultKey + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameGraphics + ".R";
        }

        #region イベント
        private void frmNND_KFunc_Load(object sender, System.EventArgs e)
        {
            // The caption comes from the analysis object, so the title follows whatever
            // FormCaption that object returns.
            this.Text = m_NND_KFunc.FormCaption;

            // 線ネットワーク
            m_NND_KFunc.SetNetworkLayerNameToComboBox(cboNetwork_Layer);
            // With no network layer the form warns, closes and returns before the point layers are
            // even listed.
            if (cboNetwork_Layer.Items.Count == 0)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_36, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }

            // 基準点
            m_NND_KFunc.SetPointLayerNameToComboBox(cboBasicPoint_Layer);
            // An empty point-layer list also closes the form after its warning.
            if (cboBasicPoint_Layer.Items.Count == 0)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_37, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }

            // The interval label wording comes from BinOrUnitCaption on the analysis object.
            lblInterval.Text = m_NND_KFunc.BinOrUnitCaption;
        }        

        /// <summary>
        /// 実行ボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExecute_Click(System.Object sender, System.EventArgs e)
        {
            // Reused for the result of each of the three GetDirAndFileName calls; false from any
            // of them ends the handler without a message of its own here.
            bool flgFileExist = false;

            // 共通部分チェック
            //基準点-------------------------------            
            //バッファ
            double dblBasicPoint_Buffer = 0;
            // A blank buffer box is allowed and leaves the buffer at 0; any other text must pass
            // the numeric check.
            if(txtBasicPoint_Buffer.Text.Trim() != "")
            {
                if (!cmmnFunction.CheckTextBoxOfNumber(ref dblBasicPoint_Buffer, txtBasicPoint_Buffer, false))
                    return;
            }
            // Settings are written onto m_NND_KFunc as each one passes, so a later rejection
            // returns with the earlier values already set but Excecute not called.
            m_NND_KFunc.BasicPoint_Buffer = dblBasicPoint_Buffer;

            //シミュレーション回数
            int intSimCount = 1;
            // Unlike the buffer, the simulation count and interval are checked even when blank;
            // the initial 1 is only the value passed by ref into the check.
            if (!cmmnFunction.CheckTextBoxOfNumber(ref intSimCount, txtSimulationCount, true))
                return;
            m_NND_KFunc.SimulationCount = intSimCount;

            //ビン or 次数
            double dblInterval = 1;
            if (!cmmnFunction.CheckTextBoxOfNumber(ref dblInterval, txtInterval, true))
                return;
            m_NND_KFunc.Interval = dblInterval;

            //上側・下側
            string strTmp = txtUpperLower.Text.Trim();
            double dblUpperLower = 0;
            try
            {
                // Double.Parse uses the current culture, and any parse failure, including an empty
                // box, lands in the catch and shows MSG_39.
                dblUpperLower = System.Double.Parse(strTmp);

                // The accepted range is above 0 and at most 100: 95 and 100 pass, while 0, -5 and
                // 100.5 show MSG_38 and put focus back on the box.
                if (dblUpperLower <= 0 || dblUpperLower > 100)
                {
                    MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_38, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cmmnFunction.FocusTextBox(txtUpperLower);
                    return;
                }
            }
            catch
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_39, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtUpperLower);
                return;
            }
            m_NND_KFunc.UpperLower = dblUpperLower;

            //結果1-------------------------------
            //結果出力パス1
            string strOutput_File1 = txtOutputPath1.Text.Trim();
            // Each output path must be non-empty after trimming; it is then split into folder and
            // file name and stored as a Dir/FileName pair on the analysis object.
            if (strOutput_File1 == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_40, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtOutputPath1);
                return;
            }
            string strDir1 = "", strFileName1 = "";
            flgFileExist = cmmnFunction.GetDirAndFileName(strOutput_File1, ref strDir1, ref strFileName1, false);
            if (!flgFileExist)
            {
                return;
            }
            m_NND_KFunc.Dir1 = strDir1;
            m_NND_KFunc.FileName1 = strFileName1;

            //結果2-------------------------------
            //結果出力パス2
            string strOutput_File2 = txtOutputPath2.Text.Trim();
            if (strOutput_File2 == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_41, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtOutputPath2);
                return;
            }

            string strDir2 = "", strFileName2 = "";
            flgFileExist = cmmnFunction.GetDirAndFileName(strOutput_File2, ref strDir2, ref strFileName2, false);
            if (!flgFileExist)
            {
                return;
            }

            // Output 2 must not be the same file as output 1; folder and name are compared as
            // exact strings, so only an identical pair is caught.
            if (strDir1 == strDir2 && strFileName1 == strFileName2)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_42, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_NND_KFunc.Dir2 = strDir2;
            m_NND_KFunc.FileName2 = strFileName2;

            //結果3-------------------------------
            //結果出力パス3
            string strOutput_File3 = txtOutputPath3.Text.Trim();
            if (strOutput_File3 == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_43, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtOutputPath3);
                return;
            }
            string strDir3 = "", strFileName3 = "";
            flgFileExist = cmmnFunction.GetDirAndFileName(strOutput_File3, ref strDir3, ref strFileName3, false);
            if (!flgFileExist)
            {
                return;
            }

            // Output 3 is checked against both earlier outputs the same way, so the three targets
            // differ by this comparison.
            if ((strDir1 == strDir3 && strFileName1 == strFileName3) || (strDir2 == strDir3 && strFileName2 == strFileName3))
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_44, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_NND_KFunc.Dir3 = strDir3;
            m_NND_KFunc.FileName3 = strFileName3;


            //線ネットワーク-------------------------------
            //線種別
            m_NND_KFunc.Network_3D = false;

            m_NND_KFunc.Network_Layer = cboNetwork_Layer.Text; //線レイヤ
            m_NND_KFunc.Network_GroupNoField = cboNetwork_GroupNoField.Text; //グループ番号（線）
            m_NND_KFunc.Network_LogicalLengthField = cboNetwork_LogicalLenFld.Text;
            m_NND_KFunc.DirectedField = cboDirectedField.Text; //方向性（線）

            //方向性オプション
            int intDirection = 0;
            if (radOutward.Checked)
            {
                intDirection = 1;
            }
            if (radInward.Checked)
            {
                intDirection = 2;
            }
            m_NND_KFunc.Direction = intDirection;

            //基準点-------------------------------
            m_NND_KFunc.BasicPoint_Layer = cboBasicPoint_Layer.Text; //基準点レイヤ
            m_NND_KFunc.BasicPoint_GroupNoField = cboBasicPoint_GroupNoField.Text; //グループ番号（基準点）

            // The wait cursor covers the Excecute call, and the form closes once that call
            // returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            m_NND_KFunc.FlgOutputLog = ckbOutputLog.Checked;
            m_NND_KFunc.Excecute();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            this.Close();
        }

        /// <summary>
        /// 閉じるボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 保存ボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave1_Click(object sender, System.EventArgs e)
        {
            //初期値設定
            TSControlRegister.PSControlRegister pPSControlRegister = new TSControlRegister.PSControlRegister();
            // The subkey stays open through the dialog so it serves both the read of the default
            // folder and the possible write of a new one.
            pPSControlRegister.OpenSubKey();
            string strDefaultKey = pPSControlRegister.GetDefaultKey();

            // Suggests the default base name in the stored default folder; DefaultExt adds "csv"
            // when the user types a name without an extension.
            svFileDlg.FileName = pvDefaultFileNameObservedValue;
            svFileDlg.InitialDirectory = strDefaultKey;
            svFileDlg.DefaultExt = "csv"; //拡張子
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true; //ダイアログボックスを閉じる前に現在のディレクトリを以前のディレクトリに復元するかを示す値。

            if (svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFile = svFileDlg.FileName;
                string strFileName = svFileDlg.FileNames[0];
                // The folder is the text before the last separator, e.g. C:\out\a.csv gives
                // C:\out, and it is saved as the default for the next dialog or form.
                string strDir = strFile.Substring(0, strFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                txtOutputPath1.Text = strFile;
                pPSControlRegister.SetDefaultPath(strDir);
                pPSControlRegister.SetDefaultKey();
            }
            // Closed whether or not the user confirmed the dialog.
            pPSControlRegister.CloseSubKey();
        }


        /// <summary>
        /// 保存ボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave2_Click(object sender, System.EventArgs e)
        {
            //初期値設定
            TSControlRegister.PSControlRegister pPSControlRegister = new TSControlRegister.PSControlRegister();
            pPSControlRegister.OpenSubKey();
            string strDefaultKey = pPSControlRegister.GetDefaultKey();

            // Same flow as btnSave1_Click, but for the second result table and txtOutputPath2.
            svFileDlg.FileName = pvDefaultFileNameExpectedValue;
            svFileDlg.InitialDirectory = strDefaultKey;
            svFileDlg.DefaultExt = "csv"; //拡張子
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true; //ダイアログボックスを閉じる前に現在のディレクトリを以前のディレクトリに復元するかを示す値。

            if (svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFile = svFileDlg.FileName;
                string strFileName = svFileDlg.FileNames[0];
                string strDir = strFile.Substring(0, strFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                txtOutputPath2.Text = strFile;
                pPSControlRegister.SetDefaultPath(strDir);
                pPSControlRegister.SetDefaultKey();
            }
            pPSControlRegister.CloseSubKey();
        }

        /// <summary>
        /// 保存ボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave3_Click(object sender, System.EventArgs e)
        {
            //初期値設定
            TSControlRegister.PSControlRegister pPSControlRegister = new TSControlRegister.PSControlRegister();
            pPSControlRegister.OpenSubKey();
            string strDefaultKey = pPSControlRegister.GetDefaultKey();

            // Same flow again for the graphics file, with "R" as the default extension and
            // txtOutputPath3 as the target.
            svFileDlg.FileName = pvDefaultFileNameGraphics;
            svFileDlg.InitialDirectory = strDefaultKey;
            svFileDlg.DefaultExt = "R"; //拡張子
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true; //ダイアログボックスを閉じる前に現在のディレクトリを以前のディレクトリに復元するかを示す値。

            if (svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFile = svFileDlg.FileName;
                string strFileName = svFileDlg.FileNames[0];
                string strDir = strFile.Substring(0, strFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                txtOutputPath3.Text = strFile;
                pPSControlRegister.SetDefaultPath(strDir);
                pPSControlRegister.SetDefaultKey();
            }
            pPSControlRegister.CloseSubKey();
        }

        #endregion
    }
}
