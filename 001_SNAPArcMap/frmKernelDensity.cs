/*
 * A Windows Forms dialog that collects settings for network kernel density from the user and
 * copies them onto an IKernelDensity object, then calls its Excecute method. The constructor
 * prefills two output paths from the default directory held by PSControlRegister. On load the form
 * fills the network and point layer combos from the model and closes if either is empty. Execute
 * validates the buffer, bandwidth, cell width and both output paths in order, returning early on
 * the first failure. The two Save buttons pick output files and store the chosen directory back as
 * the new default.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Form to execute the exploratory spatial data analysis for point data in network space.
    /// </summary>
    public class frmKernelDensity : SNAP_ArcMap.frmbaseBasicPoint
    {
        /// <summary>
        /// Model supplied by the constructor; every validated input is written onto it, and it does
        /// the actual computation.
        /// </summary>
        private IKernelDensity m_KernelDensity;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpContinuous;
        private System.Windows.Forms.ComboBox cboKernel;
        private System.Windows.Forms.Label lblKernel;
        private System.Windows.Forms.TextBox txtCellWidth;
        private System.Windows.Forms.TextBox txtBandWidth;
        private System.Windows.Forms.Label lblCellWidth;
        private System.Windows.Forms.Label lblBandWidth;

        /// <summary>
        /// Default output file names; the constructor and the Save buttons join these onto the
        /// stored default directory.
        /// </summary>
        private string pvDefaultFileNameSHPPolyline = "SANETKDensitySgt";
        private string pvDefaultFileNameSHPPoint = "SANETKDensityPt";
        public frmKernelDensity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the stored default directory once and prefills both output text boxes, giving for
        /// example "&lt;default dir&gt;\SANETKDensitySgt" for the first output.
        /// </summary>
        public frmKernelDensity(IKernelDensity kerneldensity)
            : base(kerneldensity)
        {
            InitializeComponent();
            this.m_KernelDensity = kerneldensity;
            TSControlRegister.PSControlRegister PSCreg = new TSControlRegister.PSControlRegister();
            PSCreg.OpenSubKey();
            string DefaultPath = PSCreg.GetDefaultKey();            
            PSCreg.CloseSubKey();

            this.txtOutputPath1.Text = DefaultPath + System.IO.Path.DirectorySeparatorChar + this.pvDefaultFileNameSHPPolyline;
            this.txtOutputPath2.Text = DefaultPath + System.IO.Path.DirectorySeparatorChar + this.pvDefaultFileNameSHPPoint;
                                        
        }
        private void frmKernelDensity_Load(object sender, EventArgs e)
        {
            // The model fills the combo itself. An empty network list closes the form at once,
            // since no analysis can run without a network.
            m_KernelDensity.SetNetworkLayerNameToComboBox(cboNetwork_Layer);
            if (cboNetwork_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_28,
                 "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }
            m_KernelDensity.SetPointLayerNameToComboBox(cboBasicPoint_Layer);
            if (cboBasicPoint_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_29,
                 "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
            // Selects the first kernel entry by default. Execute only checks for index 1, so index
            // 0 means Continuous stays 0.
            this.cboKernel.SelectedIndex = 0;

        }
        private void btnExecute_Click(object sender, EventArgs e)
        {
            Boolean blnResult;
            double dblBuffer = 0;
            // The buffer is optional: blank text leaves it at 0, and only non-blank text is
            // checked, with the last argument false.
            if (this.txtBasicPoint_Buffer.Text.Trim() != "") 
            {
                blnResult = SNAP_ArcMap.cmmnFunction.CheckTextBoxOfNumber(ref dblBuffer, this.txtBasicPoint_Buffer, false);
                if (blnResult == false)
                {
                    return;
                }
            }
            m_KernelDensity.BasicPoint_Buffer = dblBuffer;

            // The starting value 1 is replaced when the check succeeds. Unlike the buffer,
            // bandwidth and cell width are always checked, with the last argument true.
            double BW = 1;
            blnResult = SNAP_ArcMap.cmmnFunction.CheckTextBoxOfNumber(ref BW, this.txtBandWidth, true); if (blnResult == false)
            {
                return;
            }
            m_KernelDensity.BandWidth = BW;

            double CW = 1;
            blnResult = SNAP_ArcMap.cmmnFunction.CheckTextBoxOfNumber(ref CW, this.txtCellWidth, true); if (blnResult == false)
            {
                return;
            }
            m_KernelDensity.CellWidth = CW;



            // The second output is optional. When it is blank, Dir2 and FileName2 stay empty and
            // the model's Dir2 and FileName2 are left untouched.
            string OutPath2 = this.txtOutputPath2.Text.Trim();
            string Dir2 = "";
            string FileName2 = "";
            if (OutPath2 != "")
            {
                blnResult = SNAP_ArcMap.cmmnFunction.GetDirAndFileName(OutPath2, ref Dir2, ref FileName2, true); if (blnResult == false)
                {
                    return;
                }
                m_KernelDensity.Dir2 = Dir2;
                m_KernelDensity.FileName2 = FileName2;
            }

            // The first output path is required; a blank path shows a warning and moves focus back
            // to its text box.
            string OutPath1 = this.txtOutputPath1.Text.Trim();
            if (OutPath1 == "")
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_30,
                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SNAP_ArcMap.cmmnFunction.FocusTextBox(this.txtOutputPath1);
                return;
            }
            string Dir1 = "";
            string FileName1 = "";
            blnResult = SNAP_ArcMap.cmmnFunction.GetDirAndFileName(OutPath1, ref Dir1, ref FileName1, true); ; if (blnResult == false)
            {
                return;
            }
            // Rejects a second output that resolves to the same directory and file name as the
            // first, so the two results are never written to one file.
            if (Dir1 == Dir2 && FileName1 == FileName2)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_31,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Properties already assigned before an early return stay on the model, but nothing
            // runs until Excecute is reached below.
            m_KernelDensity.Dir1 = Dir1;
            m_KernelDensity.FileName1 = FileName1;
            m_KernelDensity.Output_Node = chkNode.Checked;
            m_KernelDensity.Output_AccessPoint = this.chkAccessPoint.Checked;
            m_KernelDensity.Output_NonAccessPoint = this.chkNonAccessPoint.Checked;
            m_KernelDensity.Output_BoundaryPoint = this.chkBoundaryPoint.Checked;
            // The 3D setting is always false here, whatever the state of chkNetwork_3D.
            m_KernelDensity.Network_3D = false;
            m_KernelDensity.Network_Layer = this.cboNetwork_Layer.Text;
            m_KernelDensity.Network_GroupNoField = this.cboNetwork_GroupNoField.Text;
            m_KernelDensity.Network_LogicalLengthField = this.cboNetwork_LogicalLenFld.Text;
            m_KernelDensity.BasicPoint_Layer = this.cboBasicPoint_Layer.Text;
            m_KernelDensity.BasicPoint_GroupNoField = this.cboBasicPoint_GroupNoField.Text;

            // Kernel is fixed at 3. Only Continuous depends on the combo: it is 1 when the second
            // entry (index 1) is selected and 0 otherwise.
            m_KernelDensity.Kernel = 3;
            m_KernelDensity.Continuous = 0;
            if (this.cboKernel.SelectedIndex == 1)
                m_KernelDensity.Continuous = 1;

            // Excecute runs on the UI thread; the wait cursor stays until it returns, and then the
            // form closes.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            m_KernelDensity.Excecute();
            Cursor.Current = System.Windows.Forms.Cursors.Default;

            this.Close();
            return;

        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// On OK, the full path goes to the text box and the part before the last separator becomes
        /// the new default. For example, C:\data\out gives C:\data, which is saved through
        /// SetDefaultPath followed by SetDefaultKey. The key is closed whether or not the user
        /// confirmed.
        /// </summary>
        private void btnSave1_Click(object sender, EventArgs e)
        {
            TSControlRegister.PSControlRegister PSCreg = new TSControlRegister.PSControlRegister();
            PSCreg.OpenSubKey();
            string DefaultPath = PSCreg.GetDefaultKey();
            this.svFileDlg.FileName = this.pvDefaultFileNameSHPPolyline;
            this.svFileDlg.InitialDirectory = DefaultPath;
            svFileDlg.Title = Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;
            DialogResult rv = svFileDlg.ShowDialog();
            if (rv == System.Windows.Forms.DialogResult.OK)
            {
                string chosedFilePath = svFileDlg.FileName;
                string chosedFileName = svFileDlg.FileNames[0];
                string chosedPath = chosedFilePath.Substring(0, chosedFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                txtOutputPath1.Text = chosedFilePath;
                PSCreg.SetDefaultPath(chosedPath);
                PSCreg.SetDefaultKey();
            }
            PSCreg.CloseSubKey();

        }

        /// <summary>
        /// Same as btnSave1_Click, but it proposes the point output name and fills the second path
        /// box.
        /// </summary>
        private void btnSave2_Click(object sender, EventArgs e)
        {
            TSControlRegister.PSControlRegister PSCreg = new TSControlRegister.PSControlRegister();
            PSCreg.OpenSubKey();
            string DefaultPath = PSCreg.GetDefaultKey();
            this.svFileDlg.FileName = this.pvDefaultFileNameSHPPoint;
            this.svFileDlg.InitialDirectory = DefaultPath;
            svFileDlg.Title = Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;
            DialogResult rv = svFileDlg.ShowDialog();
            
            if (rv == System.Windows.Forms.DialogResult.OK)
            {
                string chosedFilePath = svFileDlg.FileName;
                string chosedFileName = svFileDlg.FileNames[0];
                string chosedPath = chosedFilePath.Substring(0, chosedFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                txtOutputPath2.Text = chosedFilePath;
                PSCreg.SetDefaultPath(chosedPath);
                PSCreg.SetDefaultKey();
            }
            PSCreg.CloseSubKey();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies localized resources to the inherited controls and wires their click handlers. It
        /// also builds the extra group holding the kernel combo and the width boxes. The combo's
        /// two items come from resource strings, so SelectedIndex 0 and 1 match the check in
        /// btnExecute_Click. The SetChildIndex calls set each group's z-order within the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmKernelDensity));
            this.grpContinuous = new System.Windows.Forms.GroupBox();
            this.cboKernel = new System.Windows.Forms.ComboBox();
            this.lblKernel = new System.Windows.Forms.Label();
            this.txtCellWidth = new System.Windows.Forms.TextBox();
            this.txtBandWidth = new System.Windows.Forms.TextBox();
            this.lblCellWidth = new System.Windows.Forms.Label();
            this.lblBandWidth = new System.Windows.Forms.Label();
            this.grpBasicPoint.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.grpContinuous.SuspendLayout();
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
            // lblDirectedField
            // 
            resources.ApplyResources(this.lblDirectedField, "lblDirectedField");
            // 
            // radInward
            // 
            resources.ApplyResources(this.radInward, "radInward");
            // 
            // radOutward
            // 
            resources.ApplyResources(this.radOutward, "radOutward");
            // 
            // radNonDirected
            // 
            resources.ApplyResources(this.radNonDirected, "radNonDirected");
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
            // chkNode
            // 
            resources.ApplyResources(this.chkNode, "chkNode");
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
            // grpContinuous
            // 
            this.grpContinuous.Controls.Add(this.cboKernel);
            this.grpContinuous.Controls.Add(this.lblKernel);
            this.grpContinuous.Controls.Add(this.txtCellWidth);
            this.grpContinuous.Controls.Add(this.txtBandWidth);
            this.grpContinuous.Controls.Add(this.lblCellWidth);
            this.grpContinuous.Controls.Add(this.lblBandWidth);
            resources.ApplyResources(this.grpContinuous, "grpContinuous");
            this.grpContinuous.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpContinuous.Name = "grpContinuous";
            this.grpContinuous.TabStop = false;
            // 
            // cboKernel
            // 
            this.cboKernel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboKernel, "cboKernel");
            this.cboKernel.FormattingEnabled = true;
            this.cboKernel.Items.AddRange(new object[] {
            resources.GetString("cboKernel.Items"),
            resources.GetString("cboKernel.Items1")});
            this.cboKernel.Name = "cboKernel";
            // 
            // lblKernel
            // 
            resources.ApplyResources(this.lblKernel, "lblKernel");
            this.lblKernel.Name = "lblKernel";
            // 
            // txtCellWidth
            // 
            resources.ApplyResources(this.txtCellWidth, "txtCellWidth");
            this.txtCellWidth.Name = "txtCellWidth";
            // 
            // txtBandWidth
            // 
            resources.ApplyResources(this.txtBandWidth, "txtBandWidth");
            this.txtBandWidth.Name = "txtBandWidth";
            // 
            // lblCellWidth
            // 
            resources.ApplyResources(this.lblCellWidth, "lblCellWidth");
            this.lblCellWidth.Name = "lblCellWidth";
            // 
            // lblBandWidth
            // 
            resources.ApplyResources(this.lblBandWidth, "lblBandWidth");
            this.lblBandWidth.Name = "lblBandWidth";
            // 
            // frmKernelDensity
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpContinuous);
            this.Name = "frmKernelDensity";
            this.Load += new System.EventHandler(this.frmKernelDensity_Load);
            this.Controls.SetChildIndex(this.grpOutputPath, 0);
            this.Controls.SetChildIndex(this.grpBasicPoint, 0);
            this.Controls.SetChildIndex(this.grpNetwork, 0);
            this.Controls.SetChildIndex(this.btnExecute, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.grpContinuous, 0);
            this.grpBasicPoint.ResumeLayout(false);
            this.grpBasicPoint.PerformLayout();
            this.grpNetwork.ResumeLayout(false);
            this.grpDirectedOption.ResumeLayout(false);
            this.grpDirectedOption.PerformLayout();
            this.grpOutputPath.ResumeLayout(false);
            this.grpOutputPath.PerformLayout();
            this.grpPointType.ResumeLayout(false);
            this.grpPointType.PerformLayout();
            this.grpContinuous.ResumeLayout(false);
            this.grpContinuous.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
