/*
 * A Windows Forms dialog, based on frmbaseNetwork, that collects a network layer, its fields and
 * one output path, and passes them to an INetwork object held as m_Polygon before calling
 * Excecute. The constructor prefills the output path from the default directory held by
 * PSControlRegister. On load the form closes if the model offers no network layers. Only the first
 * output path is read and given a Save handler. Choosing a file through it also saves that file's
 * directory as the new default.
 */
using System;
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    public class frmPolygon : SNAP_ArcMap.frmbaseNetwork
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default output file name, joined onto the stored default directory by the constructor
        /// and proposed by the Save dialog.
        /// </summary>
        private string pvDefaultFileNameSHPPolyline = "LORDATORPolygonSgt";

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
        /// Applies localized resources to the inherited controls and wires Execute, Cancel, the
        /// first Save button and the Load event; btnSave2 gets layout only and no click handler
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPolygon));
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.SuspendLayout();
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
            // frmPolygon
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "frmPolygon";
            this.Load += new System.EventHandler(this.frmPolygon_Load);
            this.grpNetwork.ResumeLayout(false);
            this.grpDirectedOption.ResumeLayout(false);
            this.grpDirectedOption.PerformLayout();
            this.grpOutputPath.ResumeLayout(false);
            this.grpOutputPath.PerformLayout();
            this.grpPointType.ResumeLayout(false);
            this.grpPointType.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The parameterless constructor builds the controls but sets no model, so frmPolygon_Load
        /// would fail on a form created this way.
        /// </summary>
        public frmPolygon()
        {
            InitializeComponent();
        }

        private INetwork m_Polygon;
        /// <summary>
        /// Stores the model and prefills the output box with "&lt;default
        /// dir&gt;\LORDATORPolygonSgt", reading the default directory once and closing the key
        /// straight away.
        /// </summary>
        public frmPolygon(INetwork polygon)
            : base(polygon)
        {
            InitializeComponent();
            this.m_Polygon = polygon;
            TSControlRegister.PSControlRegister PSCreg = new TSControlRegister.PSControlRegister();
            PSCreg.OpenSubKey();
            string DefaultPath = PSCreg.GetDefaultKey();
            PSCreg.CloseSubKey();
            this.txtOutputPath1.Text = DefaultPath + System.IO.Path.DirectorySeparatorChar + this.pvDefaultFileNameSHPPolyline;

        }
        private void frmPolygon_Load(object sender, EventArgs e)
        {
            // The model fills the layer combo itself; if no network layer is found, the user is
            // warned and the form closes before it is used.
            m_Polygon.SetNetworkLayerNameToComboBox(cboNetwork_Layer);
            if (this.cboNetwork_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_45,
                 "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }
        }
        /// <summary>
        /// Requires a non-blank output path that GetDirAndFileName accepts, then copies the path,
        /// 3D flag and field choices onto the model. Any failure returns with the form still open.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            Boolean result;

            string OutPath1 = this.txtOutputPath1.Text.Trim();
            if (OutPath1 == "")
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.MSG_46,
                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SNAP_ArcMap.cmmnFunction.FocusTextBox(this.txtOutputPath1);
                return;
            }
            string Dir1 = "";
            string FileName1 = "";
            result = SNAP_ArcMap.cmmnFunction.GetDirAndFileName(OutPath1, ref Dir1, ref FileName1, true);
            if (result == false)
            {
                return;
            }
            m_Polygon.Dir1 = Dir1;
            m_Polygon.FileName1 = FileName1;
            // Here the 3D flag follows the checkbox, unlike frmKernelDensity, which always sets it
            // to false.
            m_Polygon.Network_3D = chkNetwork_3D.Checked;
            m_Polygon.Network_Layer = this.cboNetwork_Layer.Text;
            m_Polygon.Network_GroupNoField = this.cboNetwork_GroupNoField.Text;
            m_Polygon.Network_LogicalLengthField = this.cboNetwork_LogicalLenFld.Text;

            // Excecute runs on the UI thread under a wait cursor, and the form closes once it
            // returns.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            m_Polygon.Excecute();
            Cursor.Current = System.Windows.Forms.Cursors.Default;

            this.Close();
            return;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// On OK, the chosen full path fills the text box, and the directory part up to the last
        /// separator (C:\data\out gives C:\data) is saved as the new default. The key is closed in
        /// both cases.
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
    }
}
