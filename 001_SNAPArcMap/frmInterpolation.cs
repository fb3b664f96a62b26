/*
 * Builds a dialog that collects settings for a network-based interpolation run, copies them onto
 * an IInterpolation object and then calls its Excecute method. On load, that object fills the
 * network and point layer lists, and the dialog closes if either list is empty. Choosing a point
 * layer refills the observed-value field list. The chosen interpolation type decides which
 * parameter boxes are enabled and which ones the execute handler reads. Both output paths start
 * from a default folder read through a registry helper, and each save button writes the folder it
 * picks back as the new default.
 */
using System;
using ESRI.ArcGIS.Geometry;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Dialog for network-based interpolation of observed point values.
    /// </summary>
    public class frmInterpolation : frmbaseBasicPoint
    {
        #region Class Variables

        /// <summary>
        /// Receives every setting and performs the run; only the constructor that takes an
        /// IInterpolation assigns it.
        /// </summary>
        private IInterpolation mInterpolation;
        /// <summary>
        /// Initial file name for the first output path and for the first save dialog.
        /// </summary>
        private string mDefaultFileNameSHPPolyline = "LORDATORInterpolateSgt";
        /// <summary>
        /// Initial file name for the second output path and for the second save dialog.
        /// </summary>
        private string mDefaultFileNameSHPPoint = "LORDATORInterpolatePt";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cboInterpolationType;
        private System.Windows.Forms.Label lblInterpolationType;
        private System.Windows.Forms.TextBox txtCellWidth;
        private System.Windows.Forms.TextBox txtBandWidth;
        private System.Windows.Forms.Label lblCellWidth;
        private System.Windows.Forms.Label lblBandWidth;
        private System.Windows.Forms.TextBox txtSamplePointCount;
        private System.Windows.Forms.TextBox txtRambda;
        private System.Windows.Forms.Label lblSamplePointCount;
        private System.Windows.Forms.Label lblRambda;
        private System.Windows.Forms.ComboBox cboObservedValueField;
        private System.Windows.Forms.Label lblObservedValueField;
        private System.Windows.Forms.GroupBox grpInterpolation;

        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the controls, so mInterpolation stays null on this path.
        /// </summary>
        public frmInterpolation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the interpolation object to the base dialog, then prefills both output boxes as
        /// default folder + separator + default name, e.g. folder D:\work gives D:\work\ followed
        /// by the name.
        /// </summary>
        public frmInterpolation(IInterpolation interpolation) : base(interpolation)
        {
            InitializeComponent();
            this.mInterpolation = interpolation;

            TSControlRegister.PSControlRegister rgstry = new TSControlRegister.PSControlRegister();
            rgstry.OpenSubKey();
            string defaultDBPath = rgstry.GetDefaultKey();
            rgstry.CloseSubKey();

            txtOutputPath1.Text = defaultDBPath + System.IO.Path.DirectorySeparatorChar + mDefaultFileNameSHPPolyline;
            txtOutputPath2.Text = defaultDBPath + System.IO.Path.DirectorySeparatorChar + mDefaultFileNameSHPPoint;
        }

        #endregion

        #region Form Events

        private void frmInterpolation_Load(object sender, System.EventArgs e)
        {
            mInterpolation.SetNetworkLayerNameToComboBox(this.cboNetwork_Layer);
            if (this.cboNetwork_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_24, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                // Returns right after closing so the point layer list is not queried for a dialog
                // already being closed.
                this.Close();
                return;
            }

            mInterpolation.SetPointLayerNameToComboBox(this.cboBasicPoint_Layer);
            if (this.cboBasicPoint_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_25, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                this.Close();
            }

            // Setting the index raises cboInterpolationType_SelectedIndexChanged, so the parameter
            // boxes get their enabled states before the user edits anything.
            this.cboInterpolationType.SelectedIndex = 0;
        }

        #endregion

        #region Events

        protected override void cboBasicPoint_Layer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            base.cboBasicPoint_Layer_SelectedIndexChanged(sender, e);
            // Runs after the base handler and lists the fields of the newly chosen point layer,
            // passing the point geometry type code as the filter.
            mInterpolation.SetFieldNameToComboBox(this.cboObservedValueField, this.cboBasicPoint_Layer.Text, (int)esriGeometryType.esriGeometryPoint);
        }

        /// <summary>
        /// Validates and copies settings in order; any failed check returns with the dialog still
        /// open, and properties already assigned to mInterpolation before that point stay assigned.
        /// </summary>
        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            // A blank buffer box is allowed and leaves the buffer at 0.
            double dblBasicPoint_Buffer = 0;
            //** Basic Point **//
            if (this.txtBasicPoint_Buffer.Text.Trim() != "")
            {
                if (!cmmnFunction.CheckTextBoxOfNumber(ref dblBasicPoint_Buffer, this.txtBasicPoint_Buffer, false)) return;
            }
            this.mInterpolation.BasicPoint_Buffer = dblBasicPoint_Buffer;


            //** Interpolation **//
            if (cboInterpolationType.SelectedIndex < cmmnSNAP.INTERPOLATE_IDW)
            {
                // Band width is read only for types whose index is below INTERPOLATE_IDW, the same
                // rule that enables txtBandWidth; otherwise BandWidth is not touched.
                double dblBandWidth = 1;
                if (!cmmnFunction.CheckTextBoxOfNumber(ref dblBandWidth, this.txtBandWidth, true)) return;
                this.mInterpolation.BandWidth = dblBandWidth;
            }

            // Cell width is read for every interpolation type.
            double dblCellWidth = 1;
            if (!cmmnFunction.CheckTextBoxOfNumber(ref dblCellWidth, this.txtCellWidth, true)) return;      
            this.mInterpolation.CellWidth = dblCellWidth;

            //** Spatial Stationality Analysis **//;
            if (cboInterpolationType.SelectedIndex == cmmnSNAP.INTERPOLATE_IDW)
            {
                // Rambda and the sample point count are read only when the index equals
                // INTERPOLATE_IDW exactly.
                double dblRambda = 0;
                int intCnt = 1;

                if (!cmmnFunction.CheckTextBoxOfNumber(ref dblRambda, this.txtRambda, false)) return;       
                this.mInterpolation.Rambda = dblRambda;

                // Uses the integer overload, so the count box must hold a whole number.
                if (!cmmnFunction.CheckTextBoxOfNumber(ref intCnt, this.txtSamplePointCount, true)) return;               
                this.mInterpolation.SamplePointCount = intCnt;
            }

            
            //** Output Path **//
            bool blnRes;
            // Start empty so that, when the second path is blank, Dir2 and FileName2 are not
            // assigned and the empty strings are what the duplicate check compares against.
            string strDir2 = "";
            string strFileName2 = "";
            string strFileNameWithExt2 = this.txtOutputPath2.Text.Trim();
            if (strFileNameWithExt2 != "")
            {               
                blnRes = cmmnFunction.GetDirAndFileName(strFileNameWithExt2, ref strDir2, ref strFileName2, true);
                if (!blnRes) return;
                this.mInterpolation.Dir2 = strDir2;
                this.mInterpolation.FileName2 = strFileName2;
            }

            // The first output path is mandatory; if it is blank, MSG_26 is shown and focus moves
            // to the box.
            string strFileName1WithExt = this.txtOutputPath1.Text.Trim();
            if (strFileName1WithExt == "")
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_26, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                cmmnFunction.FocusTextBox(this.txtOutputPath1);
                return;
            }
            string strDir1 = "";
            string strFileName1 = "";
            blnRes = cmmnFunction.GetDirAndFileName(strFileName1WithExt, ref strDir1, ref strFileName1, true);
            if (!blnRes) return;

            //** Check Duplication **//
            if (strDir1 == strDir2 && strFileName1 == strFileName2)
            {
                // Rejects two outputs with the same parsed directory and file name; the string
                // comparison is case-sensitive, so D:\Out and d:\out count as different.
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_27, "Error",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            
            // Assigned only after the duplicate check passes.
            this.mInterpolation.Dir1 = strDir1;
            this.mInterpolation.FileName1 = strFileName1;

            this.mInterpolation.Output_Node = this.chkNode.Checked;
            this.mInterpolation.Output_AccessPoint = this.chkAccessPoint.Checked;
            this.mInterpolation.Output_NonAccessPoint = this.chkNonAccessPoint.Checked;
            this.mInterpolation.Output_BoundaryPoint = this.chkBoundaryPoint.Checked;

            // Always false; chkNetwork_3D is not read here.
            this.mInterpolation.Network_3D = false;

            // Layer and field choices are passed as the combo boxes' display text.
            this.mInterpolation.Network_Layer = this.cboNetwork_Layer.Text;
            this.mInterpolation.Network_GroupNoField = this.cboNetwork_GroupNoField.Text;
            this.mInterpolation.Network_LogicalLengthField = this.cboNetwork_LogicalLenFld.Text;



            this.mInterpolation.BasicPoint_Layer = this.cboBasicPoint_Layer.Text;
            this.mInterpolation.BasicPoint_GroupNoField = this.cboBasicPoint_GroupNoField.Text;            
            this.mInterpolation.ObservedValueField = this.cboObservedValueField.Text;



            //* Interpolation Type *//


            this.mInterpolation.InterpolationType = this.cboInterpolationType.SelectedIndex;


            // Excecute runs synchronously on the UI thread, so the wait cursor stays up for the
            // whole run.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            mInterpolation.Excecute();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            // The dialog closes once the run returns.
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Enables all three boxes first and then disables by type. Below INTERPOLATE_IDW, lambda
        /// and sample count are off; at or above it, band width is off. Cell width is never
        /// disabled.
        /// </summary>
        private void cboInterpolationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtBandWidth.Enabled = true;
            this.txtRambda.Enabled = true;
            this.txtSamplePointCount.Enabled = true;
            
            if (cboInterpolationType.SelectedIndex < cmmnSNAP.INTERPOLATE_IDW)
            {
                this.txtRambda.Enabled = false;
                this.txtSamplePointCount.Enabled = false;

                return;
            }
            
            this.txtBandWidth.Enabled = false;
        }

        #endregion

        /// <summary>
        /// Opens the save dialog at the stored default folder. On OK, it writes the full path to
        /// txtOutputPath1 and stores everything before the last separator as the new default, e.g.
        /// D:\out\a.shp stores D:\out. The subkey is closed whether or not the user confirms.
        /// </summary>
        private void btnSave1_Click(object sender, EventArgs e)
        {
            TSControlRegister.PSControlRegister rgstry = new TSControlRegister.PSControlRegister();
            rgstry.OpenSubKey();
            string defaultDBPath = rgstry.GetDefaultKey();

            svFileDlg.FileName = mDefaultFileNameSHPPolyline;
            svFileDlg.InitialDirectory = defaultDBPath;
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;

            if (svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filePath = svFileDlg.FileName;
                string selectedFileName1 = svFileDlg.FileNames[0];
                string folderPath = filePath.Substring(0, filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));


                this.txtOutputPath1.Text = filePath;
                rgstry.SetDefaultPath(folderPath);
                rgstry.SetDefaultKey();

            }
            rgstry.CloseSubKey();
        }

        /// <summary>
        /// Same steps as btnSave1_Click, but for txtOutputPath2 and the point default name.
        /// </summary>
        private void btnSave2_Click(object sender, EventArgs e)
        {
            TSControlRegister.PSControlRegister rgstry = new TSControlRegister.PSControlRegister();
            rgstry.OpenSubKey();
            string defaultDBPath = rgstry.GetDefaultKey();

            svFileDlg.FileName = mDefaultFileNameSHPPoint;
            svFileDlg.InitialDirectory = defaultDBPath;
            svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;

            if (svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filePath = svFileDlg.FileName;
                string selectedFileName1 = svFileDlg.FileNames[0];
                string folderPath = filePath.Substring(0, filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));


                this.txtOutputPath2.Text = filePath;
                rgstry.SetDefaultPath(folderPath);
                rgstry.SetDefaultKey();
            }
            rgstry.CloseSubKey();
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Designer layout: applies resource strings to inherited and new controls and wires the
        /// event handlers. The three interpolation type items come from resource strings, so their
        /// order fixes the indices that are compared with INTERPOLATE_IDW.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInterpolation));
            this.cboInterpolationType = new System.Windows.Forms.ComboBox();
            this.lblInterpolationType = new System.Windows.Forms.Label();
            this.txtCellWidth = new System.Windows.Forms.TextBox();
            this.txtBandWidth = new System.Windows.Forms.TextBox();
            this.lblCellWidth = new System.Windows.Forms.Label();
            this.lblBandWidth = new System.Windows.Forms.Label();
            this.txtSamplePointCount = new System.Windows.Forms.TextBox();
            this.txtRambda = new System.Windows.Forms.TextBox();
            this.lblSamplePointCount = new System.Windows.Forms.Label();
            this.lblRambda = new System.Windows.Forms.Label();
            this.lblObservedValueField = new System.Windows.Forms.Label();
            this.cboObservedValueField = new System.Windows.Forms.ComboBox();
            this.grpInterpolation = new System.Windows.Forms.GroupBox();
            this.grpBasicPoint.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.grpInterpolation.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBasicPoint
            // 
            this.grpBasicPoint.Controls.Add(this.cboObservedValueField);
            this.grpBasicPoint.Controls.Add(this.lblObservedValueField);
            resources.ApplyResources(this.grpBasicPoint, "grpBasicPoint");
            this.grpBasicPoint.Controls.SetChildIndex(this.txtBasicPoint_Buffer, 0);
            this.grpBasicPoint.Controls.SetChildIndex(this.lblObservedValueField, 0);
            this.grpBasicPoint.Controls.SetChildIndex(this.lblBasicPoint_Buffer, 0);
            this.grpBasicPoint.Controls.SetChildIndex(this.lblBasicPoint_GroupNoField, 0);
            this.grpBasicPoint.Controls.SetChildIndex(this.cboObservedValueField, 0);
            this.grpBasicPoint.Controls.SetChildIndex(this.cboBasicPoint_GroupNoField, 0);
            this.grpBasicPoint.Controls.SetChildIndex(this.lblBasicPoint_Layer, 0);
            this.grpBasicPoint.Controls.SetChildIndex(this.cboBasicPoint_Layer, 0);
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
            this.cboBasicPoint_Layer.SelectedIndexChanged += new System.EventHandler(this.cboBasicPoint_Layer_SelectedIndexChanged);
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
            // cboInterpolationType
            // 
            this.cboInterpolationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboInterpolationType, "cboInterpolationType");
            this.cboInterpolationType.FormattingEnabled = true;
            this.cboInterpolationType.Items.AddRange(new object[] {
            resources.GetString("cboInterpolationType.Items"),
            resources.GetString("cboInterpolationType.Items1"),
            resources.GetString("cboInterpolationType.Items2")});
            this.cboInterpolationType.Name = "cboInterpolationType";
            this.cboInterpolationType.SelectedIndexChanged += new System.EventHandler(this.cboInterpolationType_SelectedIndexChanged);
            // 
            // lblInterpolationType
            // 
            resources.ApplyResources(this.lblInterpolationType, "lblInterpolationType");
            this.lblInterpolationType.Name = "lblInterpolationType";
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
            // txtSamplePointCount
            // 
            resources.ApplyResources(this.txtSamplePointCount, "txtSamplePointCount");
            this.txtSamplePointCount.Name = "txtSamplePointCount";
            // 
            // txtRambda
            // 
            resources.ApplyResources(this.txtRambda, "txtRambda");
            this.txtRambda.Name = "txtRambda";
            // 
            // lblSamplePointCount
            // 
            resources.ApplyResources(this.lblSamplePointCount, "lblSamplePointCount");
            this.lblSamplePointCount.Name = "lblSamplePointCount";
            // 
            // lblRambda
            // 
            resources.ApplyResources(this.lblRambda, "lblRambda");
            this.lblRambda.Name = "lblRambda";
            // 
            // lblObservedValueField
            // 
            resources.ApplyResources(this.lblObservedValueField, "lblObservedValueField");
            this.lblObservedValueField.Name = "lblObservedValueField";
            // 
            // cboObservedValueField
            // 
            resources.ApplyResources(this.cboObservedValueField, "cboObservedValueField");
            this.cboObservedValueField.FormattingEnabled = true;
            this.cboObservedValueField.Name = "cboObservedValueField";
            // 
            // grpInterpolation
            // 
            this.grpInterpolation.Controls.Add(this.txtSamplePointCount);
            this.grpInterpolation.Controls.Add(this.txtRambda);
            this.grpInterpolation.Controls.Add(this.lblSamplePointCount);
            this.grpInterpolation.Controls.Add(this.lblRambda);
            this.grpInterpolation.Controls.Add(this.cboInterpolationType);
            this.grpInterpolation.Controls.Add(this.lblInterpolationType);
            this.grpInterpolation.Controls.Add(this.txtCellWidth);
            this.grpInterpolation.Controls.Add(this.txtBandWidth);
            this.grpInterpolation.Controls.Add(this.lblCellWidth);
            this.grpInterpolation.Controls.Add(this.lblBandWidth);
            resources.ApplyResources(this.grpInterpolation, "grpInterpolation");
            this.grpInterpolation.Name = "grpInterpolation";
            this.grpInterpolation.TabStop = false;
            // 
            // frmInterpolation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpInterpolation);
            this.Name = "frmInterpolation";
            this.Load += new System.EventHandler(this.frmInterpolation_Load);
            this.Controls.SetChildIndex(this.grpOutputPath, 0);
            this.Controls.SetChildIndex(this.grpBasicPoint, 0);
            this.Controls.SetChildIndex(this.grpNetwork, 0);
            this.Controls.SetChildIndex(this.btnExecute, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.grpInterpolation, 0);
            this.grpBasicPoint.ResumeLayout(false);
            this.grpBasicPoint.PerformLayout();
            this.grpNetwork.ResumeLayout(false);
            this.grpDirectedOption.ResumeLayout(false);
            this.grpDirectedOption.PerformLayout();
            this.grpOutputPath.ResumeLayout(false);
            this.grpOutputPath.PerformLayout();
            this.grpPointType.ResumeLayout(false);
            this.grpPointType.PerformLayout();
            this.grpInterpolation.ResumeLayout(false);
            this.grpInterpolation.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
