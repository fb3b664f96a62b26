namespace SNAP_ArcMap
{
    partial class frmSetting
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblDefaultPath = new System.Windows.Forms.Label();
            this.txtDefaultPath = new System.Windows.Forms.TextBox();
            this.lblVertexTolerance = new System.Windows.Forms.Label();
            this.txtVertexTolerance = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDefaultPath
            // 
            this.lblDefaultPath.AutoSize = true;
            this.lblDefaultPath.Location = new System.Drawing.Point(12, 12);
            this.lblDefaultPath.Name = "lblDefaultPath";
            this.lblDefaultPath.Size = new System.Drawing.Size(120, 12);
            this.lblDefaultPath.TabIndex = 0;
            this.lblDefaultPath.Text = "Default output folder";
            // 
            // txtDefaultPath
            // 
            this.txtDefaultPath.Location = new System.Drawing.Point(12, 30);
            this.txtDefaultPath.Name = "txtDefaultPath";
            this.txtDefaultPath.Size = new System.Drawing.Size(396, 19);
            this.txtDefaultPath.TabIndex = 1;
            // 
            // lblVertexTolerance
            // 
            this.lblVertexTolerance.AutoSize = true;
            this.lblVertexTolerance.Location = new System.Drawing.Point(12, 62);
            this.lblVertexTolerance.Name = "lblVertexTolerance";
            this.lblVertexTolerance.Size = new System.Drawing.Size(300, 12);
            this.lblVertexTolerance.TabIndex = 2;
            this.lblVertexTolerance.Text = "Vertex tolerance (points closer than this share a node)";
            // 
            // txtVertexTolerance
            // 
            this.txtVertexTolerance.Location = new System.Drawing.Point(12, 80);
            this.txtVertexTolerance.Name = "txtVertexTolerance";
            this.txtVertexTolerance.Size = new System.Drawing.Size(120, 19);
            this.txtVertexTolerance.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(252, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(333, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 147);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtVertexTolerance);
            this.Controls.Add(this.lblVertexTolerance);
            this.Controls.Add(this.txtDefaultPath);
            this.Controls.Add(this.lblDefaultPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblDefaultPath;
        private System.Windows.Forms.TextBox txtDefaultPath;
        private System.Windows.Forms.Label lblVertexTolerance;
        private System.Windows.Forms.TextBox txtVertexTolerance;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
