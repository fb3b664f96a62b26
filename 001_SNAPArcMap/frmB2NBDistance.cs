/*
 * A Windows Forms dialog that gathers a network layer, a basic point layer and a non-basic point
 * layer, along with their group-number fields, buffers and direction options, and writes the
 * output file path onto the INonBasicPoint object it is given. It then calls that object's
 * Excecute method. The constructor prefills the output path from a default folder read through
 * PSControlRegister. Load fills the network and point layer combo boxes and closes the dialog if
 * any of them stays empty. btnSave1_Click lets the user choose the CSV file and stores its folder
 * as the new default, and btnExecute_Click validates the input, copies every setting onto the
 * object, runs it and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    public class frmB2NBDistance : SNAP_ArcMap.frmbaseNonBasicPoint
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The same object handed to the base constructor, so base-class handlers work on it too;
        /// the parameterless constructor leaves it null.
        /// </summary>
        INonBasicPoint m_B2NBDistance;
        /// <summary>
        /// Base name for the default output file; the constructor adds ".csv", and the save dialog
        /// uses it as its starting file name.
        /// </summary>
        string pvDefaultFileName = "SANETB2NB";

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmB2NBDistance));
            this.grpNonBasicPoint.SuspendLayout();
            this.grpBasicPoint.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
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
            this.grpBasicPoint.Enter += new System.EventHandler(this.grpBasicPoint_Enter);
            // 
            // cboBasicPoint_GroupNoField
            // 
            resources.ApplyResources(this.cboBasicPoint_GroupNoField, "cboBasicPoint_GroupNoField");
            this.cboBasicPoint_GroupNoField.SelectedIndexChanged += new System.EventHandler(this.cboBasicPoint_GroupNoField_SelectedIndexChanged);
            // 
            // lblBasicPoint_GroupNoField
            // 
            resources.ApplyResources(this.lblBasicPoint_GroupNoField, "lblBasicPoint_GroupNoField");
            this.lblBasicPoint_GroupNoField.Click += new System.EventHandler(this.lblBasicPoint_GroupNoField_Click);
            // 
            // cboBasicPoint_Layer
            // 
            resources.ApplyResources(this.cboBasicPoint_Layer, "cboBasicPoint_Layer");
            this.cboBasicPoint_Layer.SelectedIndexChanged += new System.EventHandler(this.cboBasicPoint_Layer_SelectedIndexChanged_1);
            // 
            // lblBasicPoint_Layer
            // 
            resources.ApplyResources(this.lblBasicPoint_Layer, "lblBasicPoint_Layer");
            this.lblBasicPoint_Layer.Click += new System.EventHandler(this.lblBasicPoint_Layer_Click);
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
            this.grpNetwork.Enter += new System.EventHandler(this.grpNetwork_Enter);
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
            this.cboNetwork_GroupNoField.SelectedIndexChanged += new System.EventHandler(this.cboNetwork_GroupNoField_SelectedIndexChanged);
            // 
            // lblNetwork_GroupNoField
            // 
            resources.ApplyResources(this.lblNetwork_GroupNoField, "lblNetwork_GroupNoField");
            this.lblNetwork_GroupNoField.Click += new System.EventHandler(this.lblNetwork_GroupNoField_Click);
            // 
            // cboNetwork_Layer
            // 
            resources.ApplyResources(this.cboNetwork_Layer, "cboNetwork_Layer");
            this.cboNetwork_Layer.SelectedIndexChanged += new System.EventHandler(this.cboNetwork_Layer_SelectedIndexChanged);
            // 
            // lblNetwork_Layer
            // 
            resources.ApplyResources(this.lblNetwork_Layer, "lblNetwork_Layer");
            this.lblNetwork_Layer.Click += new System.EventHandler(this.lblNetwork_Layer_Click);
            // 
            // grpOutputPath
            // 
            resources.ApplyResources(this.grpOutputPath, "grpOutputPath");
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
            this.cboNetwork_LogicalLenFld.SelectedIndexChanged += new System.EventHandler(this.cboNetwork_LogicalLenFld_SelectedIndexChanged);
            // 
            // lblNetwork_LogicalLenFld
            // 
            resources.ApplyResources(this.lblNetwork_LogicalLenFld, "lblNetwork_LogicalLenFld");
            this.lblNetwork_LogicalLenFld.Click += new System.EventHandler(this.lblNetwork_LogicalLenFld_Click);
            // 
            // chkNetwork_3D
            // 
            resources.ApplyResources(this.chkNetwork_3D, "chkNetwork_3D");
            this.chkNetwork_3D.CheckedChanged += new System.EventHandler(this.chkNetwork_3D_CheckedChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "frmB2NBDistance";
            this.Load += new System.EventHandler(this.frmB2NBDistance_Load);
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
            this.ResumeLayout(false);

        }

        public frmB2NBDistance()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With a stored default folder of "D:\work", the output path box starts as
        /// "D:\work\SANETB2NB.csv".
        /// </summary>
        public frmB2NBDistance(INonBasicPoint B2NBDistance)
            : base(B2NBDistance)
        {
            InitializeComponent();
            m_B2NBDistance = B2NBDistance;

            TSControlRegister.PSControlRegister PSControlRegister = new TSControlRegister.PSControlRegister();

            // The subkey is opened before GetDefaultKey reads from it and closed right after.
            PSControlRegister.OpenSubKey();
            string CommonFldName = PSControlRegister.GetDefaultKey();
            PSControlRegister.CloseSubKey();

            this.txtOutputPath1.Text = CommonFldName + System.IO.Path.DirectorySeparatorChar + pvDefaultFileName + ".csv";

        }

        /// <summary>
        /// Lists are filled in the order network, basic point, non-basic point; the first empty one
        /// shows its message and closes the form, and the returns stop later combo boxes from being
        /// filled.
        /// </summary>
        private void frmB2NBDistance_Load(object sender, System.EventArgs e)
        {

            m_B2NBDistance.SetNetworkLayerNameToComboBox(cboNetwork_Layer);

            if (cboNetwork_Layer.Items.Count == 0)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_4, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
                return;
            }

            // Both point combo boxes are filled by the same call, so they offer the same layers.
            m_B2NBDistance.SetPointLayerNameToComboBox(cboBasicPoint_Layer);

            if (cboBasicPoint_Layer.Items.Count == 0)
            {

                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_5, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
                return;
            }

            m_B2NBDistance.SetPointLayerNameToComboBox(cboNonBasicPoint_Layer);

            if (cboNonBasicPoint_Layer.Items.Count == 0)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_6, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
            }

        }

        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            bool bln;

			// An empty or all-blank buffer box means 0; text that fails CheckTextBoxOfNumber ends
			// the handler, leaving the form open.
			double basicBuffer = 0;
			if (this.txtBasicPoint_Buffer.Text.Trim() != "")
			{
				if (cmmnFunction.CheckTextBoxOfNumber(ref basicBuffer, this.txtBasicPoint_Buffer, false) == false)
				{
					return;
				}

			}

			// This is assigned before the non-basic buffer is checked, so it is already set even
			// if that later check fails.
			m_B2NBDistance.BasicPoint_Buffer = basicBuffer;
			
            double nbasicBuffer = 0;
			if (this.txtNonBasicPoint_Buffer.Text.Trim() != "")
			{
				if (cmmnFunction.CheckTextBoxOfNumber(ref nbasicBuffer, this.txtNonBasicPoint_Buffer, false) == false)
				{
					return;
				}
			}

            m_B2NBDistance.NonBasicPoint_Buffer = nbasicBuffer;

            string PathName1 = txtOutputPath1.Text.Trim();

            // With no path the form stays open after the message, and nothing after the buffers
            // has been set.
            if (PathName1 == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_7, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string Dir1 = "", FileName1 = "";


            // Splits the path into folder and file name; a false result ends the handler with the
            // form still open.
            bln = cmmnFunction.GetDirAndFileName(PathName1, ref Dir1, ref FileName1, false);
            if (bln == false)
            {
                return;
            }

            m_B2NBDistance.Dir1 = Dir1;
            m_B2NBDistance.FileName1 = FileName1;

            // Always false here; the chkNetwork_3D check box is not read.
            m_B2NBDistance.Network_3D = false;
            m_B2NBDistance.Network_Layer = cboNetwork_Layer.Text;

            // Network ID

            m_B2NBDistance.Network_GroupNoField = cboNetwork_GroupNoField.Text;
            m_B2NBDistance.Network_LogicalLengthField = cboNetwork_LogicalLenFld.Text;

            m_B2NBDistance.DirectedField = cboDirectedField.Text;

            // 0 when neither radio button is checked, 1 for outward, 2 for inward; if both were
            // checked, inward would win because it is tested last.
            int direction = 0;
            if (radOutward.Checked == true) direction = 1;
            if (radInward.Checked == true) direction = 2;

            m_B2NBDistance.Direction = direction;

            m_B2NBDistance.BasicPoint_Layer = cboBasicPoint_Layer.Text;

            m_B2NBDistance.BasicPoint_GroupNoField = cboBasicPoint_GroupNoField.Text;

            m_B2NBDistance.NonBasicPoint_Layer = cboNonBasicPoint_Layer.Text;

            m_B2NBDistance.NonBasicPoint_GroupNoField = cboNonBasicPoint_GroupNoField.Text;


            // The wait cursor covers only the Excecute call; the form closes once Excecute
            // returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            m_B2NBDistance.Excecute();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The dialog opens in the stored default folder; on OK the folder is the text before the
        /// last separator, so "D:\work\out.csv" saves "D:\work" as the new default, and the subkey
        /// is closed whether or not the user confirms.
        /// </summary>
        private void btnSave1_Click(object sender, System.EventArgs e)
        {
            TSControlRegister.PSControlRegister PSControlRegister = new TSControlRegister.PSControlRegister();
            PSControlRegister.OpenSubKey();
            string CommonFldName = PSControlRegister.GetDefaultKey();
            svFileDlg.FileName = pvDefaultFileName;
            svFileDlg.InitialDirectory = CommonFldName;
            svFileDlg.DefaultExt = "csv";
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;

            svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string strFilename = this.svFileDlg.FileName;
                string FileName1 = this.svFileDlg.FileNames[0];
                string strFolderName;

                int index = strFilename.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                strFolderName = strFilename.Substring(0, index);


                txtOutputPath1.Text = strFilename;

                PSControlRegister.SetDefaultPath(strFolderName);
                PSControlRegister.SetDefaultKey();

            }
            PSControlRegister.CloseSubKey();
        }

        /// <summary>
        /// This and the empty handlers below do nothing, but InitializeComponent subscribes to each
        /// of them, so they cannot be removed without also removing the subscriptions.
        /// </summary>
        private void lblNetwork_GroupNoField_Click(object sender, System.EventArgs e)
        {

        }

        private void grpNetwork_Enter(object sender, System.EventArgs e)
        {

        }

        private void lblNetwork_Layer_Click(object sender, System.EventArgs e)
        {

        }

        private void chkNetwork_3D_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void cboNetwork_Layer_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void cboNetwork_GroupNoField_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void cboNetwork_LogicalLenFld_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void lblNetwork_LogicalLenFld_Click(object sender, System.EventArgs e)
        {

        }

        private void grpBasicPoint_Enter(object sender, System.EventArgs e)
        {

        }

        private void lblBasicPoint_Layer_Click(object sender, System.EventArgs e)
        {

        }

        private void lblBasicPoint_GroupNoField_Click(object sender, System.EventArgs e)
        {

        }

        private void cboBasicPoint_Layer_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {

        }

        private void cboBasicPoint_GroupNoField_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

    }
}
