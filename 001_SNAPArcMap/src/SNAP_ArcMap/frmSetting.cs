using System;
using System.Drawing;
using System.Windows.Forms;

namespace SNAP_ArcMap
{
    /// <summary>
    /// 設定画面：既定の出力フォルダとVertex共有の許容距離（PSControlRegister が保存する値）
    /// </summary>
    public class frmSetting : Form
    {
        private Label lblDefaultPath = new Label();
        private TextBox txtDefaultPath = new TextBox();
        private Button btnBrowse = new Button();
        private Label lblVertexTolerance = new Label();
        private TextBox txtVertexTolerance = new TextBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public frmSetting()
        {
            InitializeComponent();

            TSControlRegister.PSControlRegister pReg = new TSControlRegister.PSControlRegister();
            pReg.OpenSubKey();
            txtDefaultPath.Text = pReg.GetDefaultKey();
            txtVertexTolerance.Text = pReg.GetVertexTolerance().ToString();
            pReg.CloseSubKey();
        }

        private void InitializeComponent()
        {
            this.Text = Properties.Resources.CMD_SET_NAME;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 150);

            lblDefaultPath.Text = Properties.Resources.MSG_253;
            lblDefaultPath.SetBounds(12, 12, 396, 18);
            txtDefaultPath.SetBounds(12, 32, 360, 22);
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(380, 31, 28, 24);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            lblVertexTolerance.Text = Properties.Resources.MSG_254;
            lblVertexTolerance.SetBounds(12, 66, 396, 18);
            txtVertexTolerance.SetBounds(12, 86, 120, 22);
            btnOK.Text = Properties.Resources.MSG_255;
            btnOK.SetBounds(232, 116, 84, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = Properties.Resources.MSG_256;
            btnCancel.SetBounds(324, 116, 84, 26);
            btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.AddRange(new Control[] { lblDefaultPath, txtDefaultPath, btnBrowse, lblVertexTolerance, txtVertexTolerance, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbdDefaultPath = new FolderBrowserDialog())
            {
                fbdDefaultPath.SelectedPath = txtDefaultPath.Text;
                if (fbdDefaultPath.ShowDialog() == DialogResult.OK)
                {
                    txtDefaultPath.Text = fbdDefaultPath.SelectedPath;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(txtDefaultPath.Text) == false)
            {
                MessageBox.Show(Properties.Resources.MSG_120, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            double dblVertexTolerance = 0;
            if (cmmnFunction.CheckTextBoxOfNumber(ref dblVertexTolerance, txtVertexTolerance, false) == false)
            {
                return;
            }
            if (dblVertexTolerance < 0)
            {
                MessageBox.Show(Properties.Resources.MSG_122, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // 保存し，次の解析から使う
            TSControlRegister.PSControlRegister pReg = new TSControlRegister.PSControlRegister();
            pReg.OpenSubKey();
            pReg.SetDefaultPath(txtDefaultPath.Text);
            pReg.SetDefaultKey();
            pReg.SetVertexTolerance(dblVertexTolerance);
            pReg.CloseSubKey();
            cmmnArcMap.SetVertexTolerance(dblVertexTolerance);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
