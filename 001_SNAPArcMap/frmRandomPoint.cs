/*
 * Dialog for a random point run, built on frmbaseNetwork, which supplies the network, output path
 * and option controls, and adding a text box for the point count. The constructor that takes an
 * IRandomPoint presets the output path from a default folder read through PSControlRegister. Load
 * fills the network layer list and closes the form if it is empty. Execute validates the count and
 * the path, copies the form values onto the IRandomPoint and calls its Excecute. The save button
 * lets the user pick an output file and stores that folder as the new default.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ESRI.ArcGIS;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using TSControlRegister;

namespace SNAP_ArcMap
{
	public class frmRandomPoint : SNAP_ArcMap.frmbaseNetwork
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblRandomPointCount;
        private System.Windows.Forms.TextBox txtRandomPointCount;

        /// <summary>
        /// Assigned only by the constructor that takes an IRandomPoint; the Load and button
        /// handlers use it through that constructor.
        /// </summary>
        private IRandomPoint m_RandomPoint;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

		#region Windows フォーム デザイナ で生成されたコード 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRandomPoint));
            this.lblRandomPointCount = new System.Windows.Forms.Label();
            this.txtRandomPointCount = new System.Windows.Forms.TextBox();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            resources.ApplyResources(this.grpNetwork, "grpNetwork");
            resources.ApplyResources(this.grpDirectedOption, "grpDirectedOption");
            resources.ApplyResources(this.cboDirectedField, "cboDirectedField");
            resources.ApplyResources(this.lblDirectedField, "lblDirectedField");
            resources.ApplyResources(this.radInward, "radInward");
            resources.ApplyResources(this.radOutward, "radOutward");
            resources.ApplyResources(this.radNonDirected, "radNonDirected");
            resources.ApplyResources(this.cboNetwork_GroupNoField, "cboNetwork_GroupNoField");
            resources.ApplyResources(this.lblNetwork_GroupNoField, "lblNetwork_GroupNoField");
            resources.ApplyResources(this.cboNetwork_Layer, "cboNetwork_Layer");
            resources.ApplyResources(this.lblNetwork_Layer, "lblNetwork_Layer");
            resources.ApplyResources(this.grpOutputPath, "grpOutputPath");
            resources.ApplyResources(this.txtOutputPath1, "txtOutputPath1");
            resources.ApplyResources(this.lblOutputPath2, "lblOutputPath2");
            resources.ApplyResources(this.lblOutputPath1, "lblOutputPath1");
            resources.ApplyResources(this.btnSave2, "btnSave2");
            resources.ApplyResources(this.btnSave1, "btnSave1");
            this.btnSave1.Click += new System.EventHandler(this.btnSave1_Click);
            resources.ApplyResources(this.txtOutputPath2, "txtOutputPath2");
            resources.ApplyResources(this.grpPointType, "grpPointType");
            resources.ApplyResources(this.chkBoundaryPoint, "chkBoundaryPoint");
            resources.ApplyResources(this.chkNonAccessPoint, "chkNonAccessPoint");
            resources.ApplyResources(this.chkAccessPoint, "chkAccessPoint");
            resources.ApplyResources(this.chkNode, "chkNode");
            resources.ApplyResources(this.cboNetwork_LogicalLenFld, "cboNetwork_LogicalLenFld");
            resources.ApplyResources(this.lblNetwork_LogicalLenFld, "lblNetwork_LogicalLenFld");
            resources.ApplyResources(this.chkNetwork_3D, "chkNetwork_3D");
            resources.ApplyResources(this.lblRandomPointCount, "lblRandomPointCount");
            this.lblRandomPointCount.Name = "lblRandomPointCount";
            resources.ApplyResources(this.txtRandomPointCount, "txtRandomPointCount");
            this.txtRandomPointCount.Name = "txtRandomPointCount";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRandomPointCount);
            this.Controls.Add(this.txtRandomPointCount);
            this.Name = "frmRandomPoint";
            this.Load += new System.EventHandler(this.frmRandomPoint_Load);
            this.Controls.SetChildIndex(this.btnExecute, 0);
            this.Controls.SetChildIndex(this.grpOutputPath, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.txtRandomPointCount, 0);
            this.Controls.SetChildIndex(this.lblRandomPointCount, 0);
            this.Controls.SetChildIndex(this.grpNetwork, 0);
            this.grpNetwork.ResumeLayout(false);
            this.grpDirectedOption.ResumeLayout(false);
            this.grpDirectedOption.PerformLayout();
            this.grpOutputPath.ResumeLayout(false);
            this.grpOutputPath.PerformLayout();
            this.grpPointType.ResumeLayout(false);
            this.grpPointType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        /// <summary>
        /// Default file name used both in the preset output path and in the save dialog.
        /// </summary>
        string pvDefaultFileNameSHPPoint = "LORDATORRandomPoint";
        
        public frmRandomPoint()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The same object goes to the base form and to this form, so both work on one set of
        /// settings.
        /// </summary>
        public frmRandomPoint(IRandomPoint randompoint ):base(randompoint)
		{
			InitializeComponent();

            m_RandomPoint = randompoint ;

            // The default folder key is read once and the subkey is closed before it is used to
            // build the preset path.
            PSControlRegister pRegister = new PSControlRegister();
            pRegister.OpenSubKey();
            string strDefaultKey = pRegister.GetDefaultKey();
            pRegister.CloseSubKey();

            //初期値のセット
            this.txtOutputPath1.Text = strDefaultKey  + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameSHPPoint;

        }

        private void frmRandomPoint_Load(object sender, System.EventArgs e)
        {
            //基本データを格納しているレイヤのセット
            m_RandomPoint.SetNetworkLayerNameToComboBox(this.cboNetwork_Layer);

            // With no network layer there is nothing to run on, so a warning is shown and the
            // dialog closes during Load.
            if (this.cboNetwork_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_47, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }

            return;
        }

        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            bool blnRes;

            //"Random Point Count"のチェック
            int intPointCount = 1;
            // The count starts at 1 and is overwritten by the text box check. If the check fails,
            // the handler returns and the form stays open.
            if (!cmmnFunction.CheckTextBoxOfNumber(ref intPointCount, this.txtRandomPointCount, true)) return;
            m_RandomPoint.RandomPointCount = intPointCount;

            //Full path for "Output path"
            string strFullPath = this.txtOutputPath1.Text.Trim();
            // An empty or blank path shows a warning and puts focus back on the path box, and
            // nothing runs.
            if (strFullPath == "")
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_48, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(this.txtOutputPath1);
                return;
            }
            string strDir="", strFileName="";
            // Splits the full path into folder and file name; a false result ends the handler with
            // the form still open.
            blnRes = cmmnFunction.GetDirAndFileName(strFullPath, ref strDir, ref strFileName, true);
            if (!blnRes) return;
            m_RandomPoint.Dir1 = strDir;
            m_RandomPoint.FileName1 = strFileName;
            
            //３次元座標記録のチェックは、常にオフ（FALSE）
            m_RandomPoint.Network_3D = false;

            //NetworkLayer
            m_RandomPoint.Network_Layer = this.cboNetwork_Layer.Text;
            //Network_GroupNoField
            m_RandomPoint.Network_GroupNoField = this.cboNetwork_GroupNoField.Text;
            // The group number and logical length fields are copied as typed in the combo boxes,
            // which may be empty.
            m_RandomPoint.Network_LogicalLengthField = this.cboNetwork_LogicalLenFld.Text;

            // The wait cursor covers the whole run because Excecute blocks the UI thread.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            blnRes = m_RandomPoint.Excecute();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // The form closes whether Excecute returned true or false.
            this.Close();

            return;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();

            return;
        }

        private void btnSave1_Click(object sender, System.EventArgs e)
        {

            // Reads the stored default folder to open the dialog there. The subkey stays open
            // until after the optional write and is closed on both OK and cancel.
            PSControlRegister pRegister = new PSControlRegister();

            //デフォルトパスの読み込み
            pRegister.OpenSubKey();
            string strDefaultKey = pRegister.GetDefaultKey();

            this.svFileDlg.FileName = pvDefaultFileNameSHPPoint;
            this.svFileDlg.InitialDirectory = strDefaultKey ;
            this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            this.svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFilePath = this.svFileDlg.FileName;// ファイル名+拡張子
                string strFileName = this.svFileDlg.FileNames[0];//指定したファイル名
                // The folder is everything before the last directory separator of the chosen full
                // path.
                string strFolderName = strFilePath.Substring(0, strFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                this.txtOutputPath1.Text = strFilePath;

                //データの書きこみ
                pRegister.SetDefaultPath(strFolderName);
                pRegister.SetDefaultKey();
            }
            pRegister.CloseSubKey();
        }
	}
}
