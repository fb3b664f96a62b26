using System;
using System.Windows.Forms;
using System.Drawing;
using ESRI.ArcGIS.ADF.BaseClasses;

namespace SNAP_ArcMap
{
	partial class frmVoronoi : frmbaseBasicPoint
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblMaxDistance;
		private TextBox txtMaxDistance;
		private Label lblAdditiveField;
		private ComboBox cboVoronoi_AdditiveField;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVoronoi));
			this.lblMaxDistance = new System.Windows.Forms.Label();
			this.txtMaxDistance = new System.Windows.Forms.TextBox();
			this.lblAdditiveField = new System.Windows.Forms.Label();
			this.cboVoronoi_AdditiveField = new System.Windows.Forms.ComboBox();
			this.grpBasicPoint.SuspendLayout();
			this.grpNetwork.SuspendLayout();
			this.grpDirectedOption.SuspendLayout();
			this.grpOutputPath.SuspendLayout();
			this.grpPointType.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBasicPoint
			// 
			this.grpBasicPoint.Controls.Add(this.cboVoronoi_AdditiveField);
			this.grpBasicPoint.Controls.Add(this.lblAdditiveField);
			this.grpBasicPoint.Controls.Add(this.lblMaxDistance);
			this.grpBasicPoint.Controls.Add(this.txtMaxDistance);
			resources.ApplyResources(this.grpBasicPoint, "grpBasicPoint");
			this.grpBasicPoint.Controls.SetChildIndex(this.lblBasicPoint_Layer, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.cboBasicPoint_Layer, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.lblBasicPoint_GroupNoField, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.cboBasicPoint_GroupNoField, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.txtBasicPoint_Buffer, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.lblBasicPoint_Buffer, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.txtMaxDistance, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.lblMaxDistance, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.lblAdditiveField, 0);
			this.grpBasicPoint.Controls.SetChildIndex(this.cboVoronoi_AdditiveField, 0);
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
			// lblMaxDistance
			// 
			resources.ApplyResources(this.lblMaxDistance, "lblMaxDistance");
			this.lblMaxDistance.Name = "lblMaxDistance";
			// 
			// txtMaxDistance
			// 
			resources.ApplyResources(this.txtMaxDistance, "txtMaxDistance");
			this.txtMaxDistance.Name = "txtMaxDistance";
			// 
			// lblAdditiveField
			// 
			resources.ApplyResources(this.lblAdditiveField, "lblAdditiveField");
			this.lblAdditiveField.Name = "lblAdditiveField";
			// 
			// cboVoronoi_AdditiveField
			// 
			this.cboVoronoi_AdditiveField.FormattingEnabled = true;
			resources.ApplyResources(this.cboVoronoi_AdditiveField, "cboVoronoi_AdditiveField");
			this.cboVoronoi_AdditiveField.Name = "cboVoronoi_AdditiveField";
			// 
			// frmVoronoi
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "frmVoronoi";
			this.Load += new System.EventHandler(this.frmVoronoi_Load);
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
	}
}
