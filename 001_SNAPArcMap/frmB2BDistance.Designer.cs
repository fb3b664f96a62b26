namespace SNAP_ArcMap
{
	partial class frmB2BDistance
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmB2BDistance));
            this.grpBasicPoint.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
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
            // 
            // lblNetwork_LogicalLenFld
            // 
            resources.ApplyResources(this.lblNetwork_LogicalLenFld, "lblNetwork_LogicalLenFld");
            // 
            // chkNetwork_3D
            // 
            resources.ApplyResources(this.chkNetwork_3D, "chkNetwork_3D");
            // 
            // frmB2BDistance
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "frmB2BDistance";
            this.Load += new System.EventHandler(this.frmB2BDistance_Load);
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

		#endregion
	}
}
