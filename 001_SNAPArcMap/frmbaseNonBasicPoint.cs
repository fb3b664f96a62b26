/*
 * A base form that adds a non-basic point group box (layer, group-number field and buffer) to the
 * layout inherited from frmbaseBasicPoint. Choosing a non-basic layer fills that layer's field
 * combo box through INonBasicPoint. Derived forms such as frmB2NBDistance use these protected
 * controls and supply the execute and save logic, while the handlers here stay empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    public class frmbaseNonBasicPoint : SNAP_ArcMap.frmbaseBasicPoint
    {
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox grpNonBasicPoint;
        protected System.Windows.Forms.ComboBox cboNonBasicPoint_GroupNoField;
        protected System.Windows.Forms.Label lblNonBasicPoint_GroupNoField;
        protected System.Windows.Forms.ComboBox cboNonBasicPoint_Layer;
        protected System.Windows.Forms.Label lblNonBasicPoint_Layer;
        protected System.Windows.Forms.Label lblNonBasicPoint_Buffer;
        protected System.Windows.Forms.TextBox txtNonBasicPoint_Buffer;

        /// <summary>
        /// The object also passed to the base constructor; it is null when the parameterless
        /// constructor is used.
        /// </summary>
        INonBasicPoint m_NonBasicPoint;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the non-basic group box and its six controls. Both combo boxes are DropDownList,
        /// so their Text is either a listed item or empty.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmbaseNonBasicPoint));
            this.grpNonBasicPoint = new System.Windows.Forms.GroupBox();
            this.lblNonBasicPoint_Buffer = new System.Windows.Forms.Label();
            this.txtNonBasicPoint_Buffer = new System.Windows.Forms.TextBox();
            this.cboNonBasicPoint_GroupNoField = new System.Windows.Forms.ComboBox();
            this.lblNonBasicPoint_GroupNoField = new System.Windows.Forms.Label();
            this.cboNonBasicPoint_Layer = new System.Windows.Forms.ComboBox();
            this.lblNonBasicPoint_Layer = new System.Windows.Forms.Label();
            this.grpBasicPoint.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.grpNonBasicPoint.SuspendLayout();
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
            // btnSave2
            // 
            this.btnSave2.Click += new System.EventHandler(this.btnSave2_Click);
            // 
            // btnSave1
            // 
            this.btnSave1.Click += new System.EventHandler(this.btnSave1_Click);
            // 
            // grpPointType
            // 
            resources.ApplyResources(this.grpPointType, "grpPointType");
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
            this.chkNetwork_3D.CheckedChanged += new System.EventHandler(this.chkNetwork_3D_CheckedChanged);
            // 
            // grpNonBasicPoint
            // 
            this.grpNonBasicPoint.Controls.Add(this.lblNonBasicPoint_Buffer);
            this.grpNonBasicPoint.Controls.Add(this.txtNonBasicPoint_Buffer);
            this.grpNonBasicPoint.Controls.Add(this.cboNonBasicPoint_GroupNoField);
            this.grpNonBasicPoint.Controls.Add(this.lblNonBasicPoint_GroupNoField);
            this.grpNonBasicPoint.Controls.Add(this.cboNonBasicPoint_Layer);
            this.grpNonBasicPoint.Controls.Add(this.lblNonBasicPoint_Layer);
            resources.ApplyResources(this.grpNonBasicPoint, "grpNonBasicPoint");
            this.grpNonBasicPoint.ForeColor = System.Drawing.Color.Black;
            this.grpNonBasicPoint.Name = "grpNonBasicPoint";
            this.grpNonBasicPoint.TabStop = false;
            // 
            // lblNonBasicPoint_Buffer
            // 
            resources.ApplyResources(this.lblNonBasicPoint_Buffer, "lblNonBasicPoint_Buffer");
            this.lblNonBasicPoint_Buffer.Name = "lblNonBasicPoint_Buffer";
            // 
            // txtNonBasicPoint_Buffer
            // 
            resources.ApplyResources(this.txtNonBasicPoint_Buffer, "txtNonBasicPoint_Buffer");
            this.txtNonBasicPoint_Buffer.Name = "txtNonBasicPoint_Buffer";
            // 
            // cboNonBasicPoint_GroupNoField
            // 
            this.cboNonBasicPoint_GroupNoField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboNonBasicPoint_GroupNoField, "cboNonBasicPoint_GroupNoField");
            this.cboNonBasicPoint_GroupNoField.FormattingEnabled = true;
            this.cboNonBasicPoint_GroupNoField.Name = "cboNonBasicPoint_GroupNoField";
            // 
            // lblNonBasicPoint_GroupNoField
            // 
            resources.ApplyResources(this.lblNonBasicPoint_GroupNoField, "lblNonBasicPoint_GroupNoField");
            this.lblNonBasicPoint_GroupNoField.Name = "lblNonBasicPoint_GroupNoField";
            // 
            // cboNonBasicPoint_Layer
            // 
            this.cboNonBasicPoint_Layer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboNonBasicPoint_Layer, "cboNonBasicPoint_Layer");
            this.cboNonBasicPoint_Layer.FormattingEnabled = true;
            this.cboNonBasicPoint_Layer.Name = "cboNonBasicPoint_Layer";
            this.cboNonBasicPoint_Layer.SelectedIndexChanged += new System.EventHandler(this.cboNonBasicPoint_Layer_SelectedIndexChanged);
            // 
            // lblNonBasicPoint_Layer
            // 
            resources.ApplyResources(this.lblNonBasicPoint_Layer, "lblNonBasicPoint_Layer");
            this.lblNonBasicPoint_Layer.Name = "lblNonBasicPoint_Layer";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpNonBasicPoint);
            this.Name = "frmbaseNonBasicPoint";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnExecute, 0);
            this.Controls.SetChildIndex(this.grpOutputPath, 0);
            this.Controls.SetChildIndex(this.grpNonBasicPoint, 0);
            this.Controls.SetChildIndex(this.grpBasicPoint, 0);
            this.Controls.SetChildIndex(this.grpNetwork, 0);
            this.grpBasicPoint.ResumeLayout(false);
            this.grpBasicPoint.PerformLayout();
            this.grpNetwork.ResumeLayout(false);
            this.grpDirectedOption.ResumeLayout(false);
            this.grpDirectedOption.PerformLayout();
            this.grpOutputPath.ResumeLayout(false);
            this.grpOutputPath.PerformLayout();
            this.grpPointType.ResumeLayout(false);
            this.grpPointType.PerformLayout();
            this.grpNonBasicPoint.ResumeLayout(false);
            this.grpNonBasicPoint.PerformLayout();
            this.ResumeLayout(false);

        }

        public frmbaseNonBasicPoint()
        {
            InitializeComponent();
        }

        public frmbaseNonBasicPoint(INonBasicPoint nonbasicpoint)
            : base (nonbasicpoint)
        {
            InitializeComponent();
            m_NonBasicPoint = nonbasicpoint;
        }


        /// <summary>
        /// Each layer change refills the group-number combo box with fields of the newly chosen
        /// layer.
        /// </summary>
        private void cboNonBasicPoint_Layer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_NonBasicPoint.SetFieldNameToComboBox(this.cboNonBasicPoint_GroupNoField, this.cboNonBasicPoint_Layer.Text, 0);
        }
        /// <summary>
        /// Because both this class's and the derived form's InitializeComponent subscribe to
        /// btnExecute.Click, both handlers run, and this one does nothing.
        /// </summary>
        private void btnExecute_Click(object sender, System.EventArgs e)
        {
        }
        private void btnSave1_Click(object sender, System.EventArgs e)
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
        private void lblNetwork_GroupNoField_Click(object sender, System.EventArgs e)
        {
        }
        private void lblNetwork_LogicalLenFld_Click(object sender, System.EventArgs e)
        {
        }
        private void btnSave2_Click(object sender, System.EventArgs e)
        {
        }


    }
}
