/*
 * Dialog that gathers the inputs for a cross K-function run on a network and hands them to an
 * ICNND_CrossKFunc object supplied by the caller. The constructor fills three output paths from
 * the directory saved in the registry. The Load handler fills the layer combo boxes from that
 * object and closes the form when no network layer exists. The Execute button validates each input
 * in turn, copies every value onto the object's properties, then calls its Excecute method and
 * closes. The three save buttons share one save dialog and write the chosen folder back to the
 * registry, so later dialogs start there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.ADF.CATIDs;

namespace SNAP_ArcMap
{
    /// <summary>
    /// 
    /// 非集計型 K関数（VK関数、NK関数）：フォーム
    /// 
    /// </summary>

	public class frmCNND_CrossKFunc : frmbaseNonBasicPoint
	{
		private System.ComponentModel.IContainer components;

        private TextBox txtSimulationCount;
        private Label lblSimulationCount;
        private TextBox txtInterval;
        private Label lblInterval;
        protected Button btnSave3;
        protected TextBox txtOutputPath3;
        protected Label lblOutputPath3;
        /// <summary>
        /// Holds a number greater than 0 and at most 100, which btnExecute_Click checks before
        /// storing it in UpperLower.
        /// </summary>
        private TextBox txtUpperLower;
        private Label lblUpperLower;
        private GroupBox grpSimulation;
        /// <summary>
        /// Its checked state is copied to FlgOutputLog just before the computation runs.
        /// </summary>
        private CheckBox ckbOutputLog;

        /// <summary>
        /// Base names without extension: the constructor adds .csv or .R to build the default
        /// paths, and the save buttons offer them as the initial file name.
        /// </summary>
        private string pvDefaultFileNameObservedValue = "LORDATORObservedValue";
        private string pvDefaultFileNameExpectedValue = "LORDATORExpectedValue";
        private string pvDefaultFileNameGraphics = "LORDATORGraphics";

        /// <summary>
        /// Computation object, also passed to the base form; the Load and Execute handlers read
        /// from it and write to it.
        /// </summary>
        private ICNND_CrossKFunc m_CNND_CrossKFunc;

        /// <summary>
        /// Leaves m_CNND_CrossKFunc unset, and the Load handler dereferences it, so only the
        /// constructor taking an ICNND_CrossKFunc gives a working dialog.
        /// </summary>
        public frmCNND_CrossKFunc()
		{
			//
			// Windows フォーム デザイナ サポートに必要です
			//
			InitializeComponent();
		}

        public frmCNND_CrossKFunc(ICNND_CrossKFunc cnnd_crosskfunc)
            : base(cnnd_crosskfunc)
        {
            // InitializeComponent must run before the output path text boxes below are filled.
            InitializeComponent();
            m_CNND_CrossKFunc = cnnd_crosskfunc;

            // ファイル名の初期値を設定
            TSControlRegister.PSControlRegister psRegister = new TSControlRegister.PSControlRegister(); // レジストリ管理クラス
            // The subkey is open only long enough to read the saved default directory and is
            // closed before the paths are built.
            psRegister.OpenSubKey();
            // Defaultキーからディレクトリ名を取得してtxtOutputPathにセット
            string strDir = psRegister.GetDefaultKey();

            psRegister.CloseSubKey();

            // For a saved directory C:\data this yields C:\data\LORDATORObservedValue.csv; the
            // other two paths differ only in base name and, for the third, the .R extension.
            txtOutputPath1.Text = strDir + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameObservedValue + ".csv";
            txtOutputPath2.Text = strDir + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameExpectedValue + ".csv";
            txtOutputPath3.Text = strDir + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameGraphics + ".R";
        }

		/// 使用されているリソースに後処理を実行します。
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose; the base form's
			// Dispose runs in every case.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCNND_CrossKFunc));
            this.txtSimulationCount = new System.Windows.Forms.TextBox();
            this.lblSimulationCount = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.btnSave3 = new System.Windows.Forms.Button();
            this.txtOutputPath3 = new System.Windows.Forms.TextBox();
            this.lblOutputPath3 = new System.Windows.Forms.Label();
            this.txtUpperLower = new System.Windows.Forms.TextBox();
            this.lblUpperLower = new System.Windows.Forms.Label();
            this.grpSimulation = new System.Windows.Forms.GroupBox();
            this.ckbOutputLog = new System.Windows.Forms.CheckBox();
            this.grpNonBasicPoint.SuspendLayout();
            this.grpBasicPoint.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.grpSimulation.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpNonBasicPoint
            // 
            resources.ApplyResources(this.grpNonBasicPoint, "grpNonBasicPoint");
            // 
            // cboNonBasicPoint_GroupNoField
            // 
            resources.ApplyResources(this.cboNonBasicPoint_GroupNoField, "cboNonBasicPoint_GroupNoField");
            // 
            // lblNonBasicPoint_GroupNoField
            // 
            resources.ApplyResources(this.lblNonBasicPoint_GroupNoField, "lblNonBasicPoint_GroupNoField");
            // 
            // cboNonBasicPoint_Layer
            // 
            resources.ApplyResources(this.cboNonBasicPoint_Layer, "cboNonBasicPoint_Layer");
            // 
            // lblNonBasicPoint_Layer
            // 
            resources.ApplyResources(this.lblNonBasicPoint_Layer, "lblNonBasicPoint_Layer");
            // 
            // lblNonBasicPoint_Buffer
            // 
            resources.ApplyResources(this.lblNonBasicPoint_Buffer, "lblNonBasicPoint_Buffer");
            // 
            // txtNonBasicPoint_Buffer
            // 
            resources.ApplyResources(this.txtNonBasicPoint_Buffer, "txtNonBasicPoint_Buffer");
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
            // txtSimulationCount
            // 
            resources.ApplyResources(this.txtSimulationCount, "txtSimulationCount");
            this.txtSimulationCount.Name = "txtSimulationCount";
            // 
            // lblSimulationCount
            // 
            resources.ApplyResources(this.lblSimulationCount, "lblSimulationCount");
            this.lblSimulationCount.Name = "lblSimulationCount";
            this.lblSimulationCount.Click += new System.EventHandler(this.lblSimulationCount_Click);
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
            // ckbOutputLog
            // 
            resources.ApplyResources(this.ckbOutputLog, "ckbOutputLog");
            this.ckbOutputLog.Name = "ckbOutputLog";
            this.ckbOutputLog.UseVisualStyleBackColor = true;
            // 
            // frmCNND_CrossKFunc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSimulation);
            this.Name = "frmCNND_CrossKFunc";
            this.Load += new System.EventHandler(this.frmCNND_CrossKFunc_Load);
            this.Controls.SetChildIndex(this.grpOutputPath, 0);
            this.Controls.SetChildIndex(this.grpNonBasicPoint, 0);
            this.Controls.SetChildIndex(this.grpBasicPoint, 0);
            this.Controls.SetChildIndex(this.grpNetwork, 0);
            this.Controls.SetChildIndex(this.btnExecute, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.grpSimulation, 0);
            this.grpNonBasicPoint.ResumeLayout(false);
            this.grpNonBasicPoint.PerformLayout();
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

        private void frmCNND_CrossKFunc_Load(object sender, System.EventArgs e)
        {
            this.Text = m_CNND_CrossKFunc.FormCaption;

            // With no network layer nothing can run, so the user is warned and the dialog closes
            // before any point layer is listed.
            m_CNND_CrossKFunc.SetNetworkLayerNameToComboBox(cboNetwork_Layer);
            if (cboNetwork_Layer.Items.Count == 0)
            {
                MessageBox.Show(Properties.Resources.MSG_11, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
                return;
            }
            // Both point combo boxes are filled from the same point layer list; only the basic
            // point list is checked for being empty.
            m_CNND_CrossKFunc.SetPointLayerNameToComboBox(cboBasicPoint_Layer);
            if (cboBasicPoint_Layer.Items.Count == 0)
            {
                MessageBox.Show(Properties.Resources.MSG_12, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
            }
            m_CNND_CrossKFunc.SetPointLayerNameToComboBox(cboNonBasicPoint_Layer);
            // The interval label takes its wording from the computation object.
            this.lblInterval.Text = m_CNND_CrossKFunc.BinOrUnitCaption;
        }

        /// <summary>
        /// Validation runs top to bottom and stops at the first bad input, leaving the dialog open;
        /// properties already assigned stay on the object, but Excecute is not called.
        /// </summary>
        protected virtual void btnExecute_Click(object sender, System.EventArgs e)
        {
            bool bln;

            // 基本引数を作成
            double bufferDis_BasePoint = 0;
            // A blank buffer box is allowed and means a buffer of 0; text that is present must
            // pass the numeric check.
            if (txtBasicPoint_Buffer.Text.Trim() != "")
            {
                if (cmmnFunction.CheckTextBoxOfNumber(ref bufferDis_BasePoint, txtBasicPoint_Buffer, false) == false)
                {
                    return;
                }
            }
            m_CNND_CrossKFunc.BasicPoint_Buffer = bufferDis_BasePoint;

            double bufferDis_NonBasePoint = 0;
            if (txtNonBasicPoint_Buffer.Text.Trim() != "")
            {
                if (cmmnFunction.CheckTextBoxOfNumber(ref bufferDis_NonBasePoint, txtNonBasicPoint_Buffer, false) == false)
                {
                    return;
                }
            }
            m_CNND_CrossKFunc.NonBasicPoint_Buffer = bufferDis_NonBasePoint;

            // The starting value is passed by ref and replaced when the check succeeds; unlike the
            // buffers, there is no blank test before this check.
            int simulationCount = 1;
            if (cmmnFunction.CheckTextBoxOfNumber(ref simulationCount, txtSimulationCount, true) == false)
            {
                return;
            }
            m_CNND_CrossKFunc.SimulationCount = simulationCount;

            double interval = 1.00;
            if (cmmnFunction.CheckTextBoxOfNumber(ref interval, txtInterval, true) == false)
            {
                return;
            }
            m_CNND_CrossKFunc.Interval = interval;

            // The value must satisfy 0 < value <= 100: 95 is accepted, while 0 or 100.5 shows
            // MSG_13; text that double.Parse rejects, including a blank box, lands in the catch
            // and shows MSG_14.
            string UL = txtUpperLower.Text.Trim();
            double ULvalue = 0.00;
            try
            {
                 ULvalue = double.Parse(UL);
                 if (ULvalue <= 0 || ULvalue > 100 )
	            {
                     MessageBox.Show(Properties.Resources.MSG_13, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     cmmnFunction.FocusTextBox(txtUpperLower);
                     return;
	            }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.MSG_14, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtUpperLower);
                return;
            }

            m_CNND_CrossKFunc.UpperLower = ULvalue;

            // Each output path must be non-empty and must split into directory and file name
            // before it is stored.
            string pathfile1 = txtOutputPath1.Text.Trim();
            if (pathfile1 == "")
            {
                MessageBox.Show(Properties.Resources.MSG_15, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtOutputPath1);
                return;
            }
            string dir1 = "";
            string filename1 = "";
            bln = cmmnFunction.GetDirAndFileName(pathfile1, ref dir1, ref filename1, false);
            if (bln == false)
            {
                return;
            }
            m_CNND_CrossKFunc.Dir1 = dir1;
            m_CNND_CrossKFunc.FileName1 = filename1;

            string pathfile2 = txtOutputPath2.Text.Trim();
            if (pathfile2 == "")
            {
                MessageBox.Show(Properties.Resources.MSG_16, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtOutputPath2);
                return;
            }
            string dir2 = "";
            string filename2 = "";
            bln = cmmnFunction.GetDirAndFileName(pathfile2, ref dir2, ref filename2, false);
            if (bln == false)
            {
                return;
            }
            // Outputs must not share a file; the comparison is exact, case-sensitive string
            // equality, so C:\out\a.csv and C:\out\A.csv count as different.
            if (dir1 == dir2 && filename1 == filename2)
            {
                // 例外エラー
                MessageBox.Show(Properties.Resources.MSG_17, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_CNND_CrossKFunc.Dir2 = dir2;
            m_CNND_CrossKFunc.FileName2 = filename2;

            string pathfile3 = txtOutputPath3.Text.Trim();
            if (pathfile3 == "")
            {
                MessageBox.Show(Properties.Resources.MSG_18, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(txtOutputPath3);
                return;
            }
            string dir3 = "";
            string filename3 = "";
            bln = cmmnFunction.GetDirAndFileName(pathfile3, ref dir3, ref filename3, false);
            if (bln == false)
            {
                return;
            }
            // The script path is compared against both CSV paths.
            if ((dir1 == dir3 && filename1 == filename3)
                || (dir2 == dir3 && filename2 == filename3))
            {
                // 例外エラー
                MessageBox.Show(Properties.Resources.MSG_19, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_CNND_CrossKFunc.Dir3 = dir3;
            m_CNND_CrossKFunc.FileName3 = filename3;

            // 引数を作成
            m_CNND_CrossKFunc.Network_3D = false;
            // Network_3D is set to false just above, whatever chkNetwork_3D shows; combo box text
            // is passed as is, even when empty.
            m_CNND_CrossKFunc.Network_Layer = cboNetwork_Layer.Text;
            m_CNND_CrossKFunc.Network_GroupNoField = cboNetwork_GroupNoField.Text;
            m_CNND_CrossKFunc.Network_LogicalLengthField = cboNetwork_LogicalLenFld.Text;
            m_CNND_CrossKFunc.DirectedField = cboDirectedField.Text;
            // Direction is 0 when neither radio button is checked, 1 for outward and 2 for inward.
            int direction = 0;
            if (radOutward.Checked)
            {
                direction = 1;
            }
            if (radInward.Checked)
            {
                direction = 2;
            }
            m_CNND_CrossKFunc.Direction = direction;

            m_CNND_CrossKFunc.BasicPoint_Layer = cboBasicPoint_Layer.Text;
            m_CNND_CrossKFunc.BasicPoint_GroupNoField = cboBasicPoint_GroupNoField.Text;

            m_CNND_CrossKFunc.NonBasicPoint_Layer = cboNonBasicPoint_Layer.Text;
            m_CNND_CrossKFunc.NonBasicPoint_GroupNoField = cboNonBasicPoint_GroupNoField.Text;

            // 実行
            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor stays up while Excecute runs and is reset before the dialog closes.
            m_CNND_CrossKFunc.FlgOutputLog = ckbOutputLog.Checked;
            m_CNND_CrossKFunc.Excecute();
            Cursor.Current = Cursors.Default;

            // Closing ends the ShowDialog call in the command that opened this form.
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the shared save dialog in the registry's default folder; on OK the chosen path
        /// goes into txtOutputPath1 and its folder becomes the new default.
        /// </summary>
        private void btnSave1_Click(object sender, System.EventArgs e)
        {
            // レジストリ管理クラスのインスタンスを作成
            TSControlRegister.PSControlRegister psRegister = new TSControlRegister.PSControlRegister();

            psRegister.OpenSubKey();
            // Defaultキーからディレクトリ名を取得
            string strDir = psRegister.GetDefaultKey();

            svFileDlg.FileName = pvDefaultFileNameObservedValue;
            svFileDlg.InitialDirectory = strDir;
            svFileDlg.DefaultExt = "csv";
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;
            if (this.svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = svFileDlg.FileName;
                string firstFileName = svFileDlg.FileNames[0];
                // The folder is everything before the last separator: C:\out\result.csv gives
                // C:\out.
                string dir = fileName.Substring(0, fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                txtOutputPath1.Text = fileName;

                // The folder is written through SetDefaultPath and SetDefaultKey while the subkey
                // is still open.
                psRegister.SetDefaultPath(dir);
                psRegister.SetDefaultKey();
            }

            // The subkey is closed whether or not the user confirmed the dialog.
            psRegister.CloseSubKey();
        }

        /// <summary>
        /// Same flow as btnSave1_Click, for the expected-value CSV and txtOutputPath2.
        /// </summary>
        private void btnSave2_Click(object sender, System.EventArgs e)
        {
            // レジストリ管理クラスのインスタンスを作成
            TSControlRegister.PSControlRegister psRegister = new TSControlRegister.PSControlRegister();

            psRegister.OpenSubKey();
            // Defaultキーからディレクトリ名を取得
            string strDir = psRegister.GetDefaultKey();

            svFileDlg.FileName = pvDefaultFileNameExpectedValue;
            svFileDlg.InitialDirectory = @strDir;
            svFileDlg.DefaultExt = "csv";
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;
            if (this.svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = svFileDlg.FileName;
                string firstFileName = svFileDlg.FileNames[0];
                string dir = fileName.Substring(0, fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                txtOutputPath2.Text = fileName;

                psRegister.SetDefaultPath(dir);
                psRegister.SetDefaultKey();
            }

            psRegister.CloseSubKey();
        }

        /// <summary>
        /// Same flow again, for the R script path, with R as the default extension.
        /// </summary>
        private void btnSave3_Click(object sender, EventArgs e)
        {
            // レジストリ管理クラスのインスタンスを作成
            TSControlRegister.PSControlRegister psRegister = new TSControlRegister.PSControlRegister();

            psRegister.OpenSubKey();
            // Defaultキーからディレクトリ名を取得
            string strDir = psRegister.GetDefaultKey();

            svFileDlg.FileName = pvDefaultFileNameGraphics;
            svFileDlg.InitialDirectory = strDir;
            svFileDlg.DefaultExt = "R";
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;
            if (svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = svFileDlg.FileName;
                string firstFileName = svFileDlg.FileNames[0];
                string dir = fileName.Substring(0, fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                txtOutputPath3.Text = fileName;

                psRegister.SetDefaultPath(dir);
                psRegister.SetDefaultKey();
            }

            psRegister.CloseSubKey();
        }


        /// <summary>
        /// Wired to the simulation count label's Click event; it does nothing.
        /// </summary>
        private void lblSimulationCount_Click(object sender, EventArgs e)
        {

        }
	}
}
