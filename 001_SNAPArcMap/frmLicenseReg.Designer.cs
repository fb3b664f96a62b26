namespace SNAP_ArcMap
{
    partial class frmLicenseReg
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnRegster = new System.Windows.Forms.Button();
            this.txtPCID = new System.Windows.Forms.TextBox();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblH = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "PC ID:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "License key:";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(110, 111);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRegster
            // 
            this.btnRegster.Location = new System.Drawing.Point(198, 111);
            this.btnRegster.Name = "btnRegster";
            this.btnRegster.Size = new System.Drawing.Size(75, 23);
            this.btnRegster.TabIndex = 3;
            this.btnRegster.Text = "Register";
            this.btnRegster.UseVisualStyleBackColor = true;
            this.btnRegster.Click += new System.EventHandler(this.btnRegster_Click);
            // 
            // txtPCID
            // 
            this.txtPCID.Location = new System.Drawing.Point(110, 5);
            this.txtPCID.Name = "txtPCID";
            this.txtPCID.ReadOnly = true;
            this.txtPCID.Size = new System.Drawing.Size(163, 19);
            this.txtPCID.TabIndex = 4;
            this.txtPCID.Text = "0000-0000-0000-0000-0000";
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(110, 31);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(163, 19);
            this.txtLicenseKey.TabIndex = 5;
            // 
            // lblPeriod
            // 
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Location = new System.Drawing.Point(12, 65);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(87, 12);
            this.lblPeriod.TabIndex = 6;
            this.lblPeriod.Text = "Available period";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(110, 65);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(65, 12);
            this.lblFrom.TabIndex = 7;
            this.lblFrom.Text = "00/00/0000";
            // 
            // lblH
            // 
            this.lblH.AutoSize = true;
            this.lblH.Location = new System.Drawing.Point(187, 65);
            this.lblH.Name = "lblH";
            this.lblH.Size = new System.Drawing.Size(11, 12);
            this.lblH.TabIndex = 8;
            this.lblH.Text = "-";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(208, 65);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(65, 12);
            this.lblTo.TabIndex = 9;
            this.lblTo.Text = "00/00/0000";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(123, 89);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(50, 12);
            this.lblMessage.TabIndex = 10;
            this.lblMessage.Text = "Message";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmLicenseReg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 144);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblH);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.txtPCID);
            this.Controls.Add(this.btnRegster);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmLicenseReg";
            this.Text = "License regiser";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnRegster;
        private System.Windows.Forms.TextBox txtPCID;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblH;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblMessage;
    }
}
