namespace SNAP_ArcMap
{
    partial class frmLocal_CNND_CrossKFunc
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtSimulationCount;
        private System.Windows.Forms.Label lblSimulationCount;
        private System.Windows.Forms.TextBox txtInterval;
        private System.Windows.Forms.Label lblInterval;
        protected System.Windows.Forms.Button btnSave3;
        private System.Windows.Forms.TextBox txtUpperLower;
        private System.Windows.Forms.Label lblUpperLower;
        private System.Windows.Forms.GroupBox grpSimulation;
        private System.Windows.Forms.FolderBrowserDialog fbdRscriptFiles;
        protected System.Windows.Forms.TextBox txtOutputPath3;
        protected System.Windows.Forms.Label lblOutputPath3;
        private System.Windows.Forms.CheckBox ckbOutputLog;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLocal_CNND_CrossKFunc));
            this.txtSimulationCount = new System.Windows.Forms.TextBox();
            this.lblSimulationCount = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.btnSave3 = new System.Windows.Forms.Button();
            this.txtUpperLower = new System.Windows.Forms.TextBox();
            this.lblUpperLower = new System.Windows.Forms.Label();
            this.grpSimulation = new System.Windows.Forms.GroupBox();
            this.fbdRscriptFiles = new System.Windows.Forms.FolderBrowserDialog();
            this.txtOutputPath3 = new System.Windows.Forms.TextBox();
            this.lblOutputPath3 = new System.Windows.Forms.Label();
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
            this.grpOutputPath.Controls.Add(this.txtOutputPath3);
            this.grpOutputPath.Controls.Add(this.lblOutputPath3);
            this.grpOutputPath.Controls.Add(this.btnSave3);
            resources.ApplyResources(this.grpOutputPath, "grpOutputPath");
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave3, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.grpPointType, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath3, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath3, 0);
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
            this.btnSave3.Image = SNAP_ArcMap.Properties.Resources.openimg;
            resources.ApplyResources(this.btnSave3, "btnSave3");
            this.btnSave3.Name = "btnSave3";
            this.btnSave3.UseVisualStyleBackColor = true;
            this.btnSave3.Click += new System.EventHandler(this.btnSave3_Click);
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
            // ckbOutputLog
            // 
            resources.ApplyResources(this.ckbOutputLog, "ckbOutputLog");
            this.ckbOutputLog.Name = "ckbOutputLog";
            this.ckbOutputLog.UseVisualStyleBackColor = true;
            // 
            // frmLocal_CNND_CrossKFunc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSimulation);
            this.Name = "frmLocal_CNND_CrossKFunc";
            this.Load += new System.EventHandler(this.frmLocal_CNND_CrossKFunc_Load);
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
    }
}
