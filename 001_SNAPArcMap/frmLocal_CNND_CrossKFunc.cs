/*
 * Dialog that collects the settings for a network point analysis, hands them to an
 * ILocal_CNND_CrossKFunc object and runs it. Use the constructor that takes this object: it stores
 * the object, fills the three output path boxes from the registry-held default folder, and shows
 * or hides the graphics output and upper/lower controls according to GraphEnable. On load, the
 * object fills the layer combo boxes. On Execute, every input is checked with the cmmnFunction
 * helpers and copied onto the object, then Excecute is called and the form closes. The three save
 * buttons share one save dialog and store the chosen folder as the new default.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;

namespace SNAP_ArcMap
{
    public partial class frmLocal_CNND_CrossKFunc : SNAP_ArcMap.frmbaseNonBasicPoint
    {
        /// <summary>
        /// The analysis object that supplies captions and layer lists and receives every checked
        /// setting; only the parameterized constructor assigns it.
        /// </summary>
        private ILocal_CNND_CrossKFunc m_Local_CNND_CrossKFunc;

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called from Dispose rather than a finalizer; the
            // base form then releases its own controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // 既定のOutput Pathのファイル名（Output PathにフォームロードされるFilePath）
        private string pvDefaultFileNameObservedValue = "LORDATORObservedValue";
        private string pvDefaultFileNameExpectedValue = "LORDATORExpectedValue";
        private string pvDefaultFileNameGraphics = "LORDATORGraphics";

        // 設計工程フォームでは未使用
        public frmLocal_CNND_CrossKFunc()
        {
            // Builds the controls only; the analysis object, default paths and visibility rules
            // are not set here.
            InitializeComponent();
        }

        public frmLocal_CNND_CrossKFunc(ILocal_CNND_CrossKFunc cnnd_crosskfunc)
            : base(cnnd_crosskfunc)
        {
            this.InitializeComponent();

            m_Local_CNND_CrossKFunc = cnnd_crosskfunc;

            // 既定のOutput Pathを、最後に印刷した先（初期フォルダ）として格納しておく。
            // 印刷するためのフォルダ（と印刷の種類）は、基本的に印刷時の都度指定する。
            TSControlRegister.PSControlRegister otpreg = new TSControlRegister.PSControlRegister();
            // The registry sub key is opened only for these reads and closed again; the save
            // buttons reopen it when they change the default folder.
            otpreg.OpenSubKey();
            string strDefaultFilePath = otpreg.GetDefaultKey();
            string strRScriptsPath = otpreg.GetRScriptsKey();
            otpreg.CloseSubKey();

            // テキストボックスに初期値表示
            this.txtOutputPath1.Text = strDefaultFilePath + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameObservedValue;
            // With a default folder D:\out, each box starts as D:\out\ plus its default name;
            // GetDirAndFileName later strips only an extension, so these names pass through
            // unchanged.
            this.txtOutputPath2.Text = strDefaultFilePath + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameExpectedValue;
            this.txtOutputPath3.Text = strDefaultFilePath + System.IO.Path.DirectorySeparatorChar + pvDefaultFileNameGraphics;

            // LocalCNNDCrossKFuncか調べる
            if (m_Local_CNND_CrossKFunc.GraphEnable == true)
            {
                // LocalCNNDCrossKFuncの場合は表示する
                this.lblOutputPath3.Visible = true;
                this.txtOutputPath3.Visible = true;
                this.btnSave3.Visible = true;
            }
            else
            {
                // LocalCNNDCrossKFuncでない場合は非表示にする
                this.lblOutputPath3.Visible = false;
                // Hiding these controls does not change Execute, which still reads txtOutputPath3
                // and txtUpperLower.
                this.txtOutputPath3.Visible = false;
                this.btnSave3.Visible = false;
                this.lblUpperLower.Visible = false;
                this.txtUpperLower.Visible = false;
            }
        }

        private void frmLocal_CNND_CrossKFunc_Load(object sender, EventArgs e)
        {
            // フォームキャプション
            this.Text = m_Local_CNND_CrossKFunc.FormCaption;

            // ネットワークレイヤ名（レイヤ名）
            this.m_Local_CNND_CrossKFunc.SetNetworkLayerNameToComboBox(this.cboNetwork_Layer);
            // An empty network list means no analysis can run, so the form closes and returns
            // before any other combo box is filled.
            if (this.cboNetwork_Layer.Items.Count == 0)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_11, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
                return;
            }

            // 基準点（レイヤ名）
            this.m_Local_CNND_CrossKFunc.SetPointLayerNameToComboBox(this.cboBasicPoint_Layer);
            if (this.cboBasicPoint_Layer.Items.Count == 0)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_12, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Unlike the network check there is no return here, so the target point combo box
                // and the interval caption are still set after Close.
                this.Close();
            }

            // 対象点（レイヤ名）
            this.m_Local_CNND_CrossKFunc.SetPointLayerNameToComboBox(this.cboNonBasicPoint_Layer);

            // The interval caption is taken from the analysis object rather than from the
            // resources.
            this.lblInterval.Text = m_Local_CNND_CrossKFunc.BinOrUnitCaption;
        }


        // 実行ボタン押下時
        protected virtual void btnExecute_Click(System.Object sender, System.EventArgs e)
        {
            double dblValue = 0;

            // A blank buffer box is allowed and sends 0; a filled one must parse, but negatives
            // are accepted because blnPlus is false.
            if (this.txtBasicPoint_Buffer.Text.Trim() != "")
            {
                if (cmmnFunction.CheckTextBoxOfNumber(ref dblValue, this.txtBasicPoint_Buffer, false) == false)
                {
                    return;
                }
            }
            m_Local_CNND_CrossKFunc.BasicPoint_Buffer = dblValue;

            // Reset so that a blank second buffer sends 0 rather than the first buffer's value.
            dblValue = 0;

            if (this.txtNonBasicPoint_Buffer.Text.Trim() != "")
            {
                if (cmmnFunction.CheckTextBoxOfNumber(ref dblValue, this.txtNonBasicPoint_Buffer, false) == false)
                {
                    return;
                }
            }
            m_Local_CNND_CrossKFunc.NonBasicPoint_Buffer = dblValue;

            int intValue = 1;

            // The count is required and must be a positive whole number; the preset 1 is replaced
            // on success and never sent on failure, because the method returns.
            if (cmmnFunction.CheckTextBoxOfNumber(ref intValue, this.txtSimulationCount, true) == false)
            {
                return;
            }
            m_Local_CNND_CrossKFunc.SimulationCount = intValue;

            // Interval must parse and be greater than zero: 0.5 passes and 0 fails.
            dblValue = 1.0;
            if (cmmnFunction.CheckTextBoxOfNumber(ref dblValue, this.txtInterval, true) == false)
            {
                return;
            }
            m_Local_CNND_CrossKFunc.Interval = dblValue;

            // Upper/Lower
            string strUpperLower;
            double dblUpperLower;

            strUpperLower = txtUpperLower.Text.Trim();
            dblUpperLower = 0.0;
            try
            {
                dblUpperLower = Double.Parse(strUpperLower);
                // The accepted range is above 0 up to and including 100: 5 and 100 pass, 0 and
                // 100.5 show MSG_13, and non-numeric text shows MSG_14.
                if (dblUpperLower <= 0.0 || dblUpperLower > 100.0)
                {
                    MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_13, "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    cmmnFunction.FocusTextBox(txtUpperLower);
                    return;
                }
            }
            catch
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_14, "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                cmmnFunction.FocusTextBox(txtUpperLower);
                return;
            }

            m_Local_CNND_CrossKFunc.UpperLower = dblUpperLower;

            // 出力ファイル名
            string strPath = this.txtOutputPath1.Text.Trim();
            // Each output box is required. Its directory must exist and must not be the root of C,
            // but no overwrite prompt is shown because the last argument is false.
            if (strPath == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_15, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                cmmnFunction.FocusTextBox(txtOutputPath1);
                return;
            }

            string strDir = "";
            string strFileName = "";
            bool result;
            result = cmmnFunction.GetDirAndFileName(strPath, ref strDir, ref strFileName, false);
            if (result == false)
            {
                return;
            }
            // Properties already set stay on the analysis object if a later check returns early.
            m_Local_CNND_CrossKFunc.Dir1 = strDir;
            m_Local_CNND_CrossKFunc.FileName1 = strFileName;


            strPath = this.txtOutputPath2.Text.Trim();
            if (strPath == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_16, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                cmmnFunction.FocusTextBox(txtOutputPath2);
                return;
            }

            string strDir2 = "";
            string strFileName2 = "";
            result = cmmnFunction.GetDirAndFileName(strPath, ref strDir2, ref strFileName2, false);
            if (result == false)
            {
                return;
            }

            // Paths are compared by directory and base name without extension, using
            // case-sensitive equality, so D:\o\a.csv and D:\o\a.txt clash while D:\o\A and D:\o\a
            // do not.
            if (strDir == strDir2 && strFileName == strFileName2)
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_17, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // 確実に全てのファイルが上書きされないように実行禁止にしている

                return;
            }

            m_Local_CNND_CrossKFunc.Dir2 = strDir2;
            m_Local_CNND_CrossKFunc.FileName2 = strFileName2;


            strPath = this.txtOutputPath3.Text.Trim();
            if (strPath == "")
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_18, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                cmmnFunction.FocusTextBox(txtOutputPath3);
                return;
            }

            string strDir3 = "";
            string strFileName3 = "";
            result = cmmnFunction.GetDirAndFileName(strPath, ref strDir3, ref strFileName3, false);
            if (result == false)
            {
                return;
            }

            // The third name must differ from both earlier ones under the same directory and base
            // name comparison.
            if ((strDir == strDir3 && strFileName == strFileName3) ||
                (strDir2 == strDir3 && strFileName2 == strFileName3))
            {
                MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_19, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // 確実に全てのファイルが上書きされないように実行禁止にしている

                return;
            }

            m_Local_CNND_CrossKFunc.Dir3 = strDir3;
            m_Local_CNND_CrossKFunc.FileName3 = strFileName3;


            // ネットワークレイヤ名
            m_Local_CNND_CrossKFunc.Network_3D = false;

            // Network_3D was just set to false regardless of chkNetwork_3D; the combo texts are
            // passed as shown, empty text included.
            m_Local_CNND_CrossKFunc.Network_Layer = cboNetwork_Layer.Text;
            m_Local_CNND_CrossKFunc.Network_GroupNoField = cboNetwork_GroupNoField.Text;
            m_Local_CNND_CrossKFunc.Network_LogicalLengthField = cboNetwork_LogicalLenFld.Text;
            m_Local_CNND_CrossKFunc.DirectedField = cboDirectedField.Text;

            // Direction stays 0 unless a radio button is set: 1 for radOutward, 2 for radInward;
            // inward is tested last, so it would win if both were checked.
            int intDirection = 0;
            if (radOutward.Checked)
            {
                intDirection = 1;
            }

            if (radInward.Checked)
            {
                intDirection = 2;
            }
            m_Local_CNND_CrossKFunc.Direction = intDirection;

            m_Local_CNND_CrossKFunc.BasicPoint_Layer = cboBasicPoint_Layer.Text;
            m_Local_CNND_CrossKFunc.BasicPoint_GroupNoField = cboBasicPoint_GroupNoField.Text;
            m_Local_CNND_CrossKFunc.NonBasicPoint_Layer = cboNonBasicPoint_Layer.Text;
            m_Local_CNND_CrossKFunc.NonBasicPoint_GroupNoField = cboNonBasicPoint_GroupNoField.Text;

            // The wait cursor covers the synchronous Excecute call, and the form closes as soon as
            // that call returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ログファイル出力
            m_Local_CNND_CrossKFunc.FlgOutputLog = ckbOutputLog.Checked;
            m_Local_CNND_CrossKFunc.Excecute();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            this.Close();
        }

        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnSave1_Click(System.Object sender, System.EventArgs e)
        {
            // Each save button reopens the sub key and offers the registry default folder with the
            // dialog's default name; the key is closed whether or not a file was chosen.
            TSControlRegister.PSControlRegister otpreg = new TSControlRegister.PSControlRegister();
            otpreg.OpenSubKey();
            string strDefaultFilePath = otpreg.GetDefaultKey();

            this.svFileDlg.FileName = pvDefaultFileNameObservedValue;     // 既定のファイル名

            this.svFileDlg.InitialDirectory = strDefaultFilePath;    // ディレクトリの初期値
            this.svFileDlg.DefaultExt = "";
            this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            this.svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFile = this.svFileDlg.FileName;
                string strFilePath = this.svFileDlg.FileNames[0];
                int intPos = strFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                // The folder is the chosen path up to but excluding the last separator, so
                // D:\out\obs stores D:\out, matching how the constructor adds the separator back.
                string strDEFAULT_FILE_PATH = strFile.Substring(0, intPos);
                this.txtOutputPath1.Text = strFile;

                // オプションダイアログで既定のフォルダとして保存してある
                otpreg.SetDefaultPath(strDEFAULT_FILE_PATH);
                otpreg.SetDefaultKey();
            }
            otpreg.CloseSubKey();
        }

        private void btnSave2_Click(System.Object sender, System.EventArgs e)
        {
            TSControlRegister.PSControlRegister otpreg = new TSControlRegister.PSControlRegister();
            otpreg.OpenSubKey();
            string strDefaultFilePath = otpreg.GetDefaultKey();

            // Same flow as btnSave1_Click, with the expected-value default name and txtOutputPath2
            // as the target.
            this.svFileDlg.FileName = pvDefaultFileNameExpectedValue;     // 既定のファイル名

            this.svFileDlg.InitialDirectory = strDefaultFilePath;    // ディレクトリの初期値
            this.svFileDlg.DefaultExt = "";
            this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            this.svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFile = this.svFileDlg.FileName;
                string strFilePath = this.svFileDlg.FileNames[0];
                int intPos = strFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                string strDEFAULT_FILE_PATH = strFile.Substring(0, intPos);
                this.txtOutputPath2.Text = strFile;

                // オプションダイアログで既定のフォルダとして保存してある
                otpreg.SetDefaultPath(strDEFAULT_FILE_PATH);
                otpreg.SetDefaultKey();
            }
            otpreg.CloseSubKey();
        }

        private void btnSave3_Click(System.Object sender, System.EventArgs e)
        {
            TSControlRegister.PSControlRegister otpreg = new TSControlRegister.PSControlRegister();
            otpreg.OpenSubKey();
            string strDefaultFilePath = otpreg.GetDefaultKey();

            // Same flow again for the graphics path; this button is hidden when GraphEnable is
            // false.
            this.svFileDlg.FileName = pvDefaultFileNameGraphics;     // 既定のファイル名

            this.svFileDlg.InitialDirectory = strDefaultFilePath;    // ディレクトリの初期値
            this.svFileDlg.DefaultExt = "";
            this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            this.svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFile = this.svFileDlg.FileName;
                string strFilePath = this.svFileDlg.FileNames[0];
                int intPos = strFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                string strDEFAULT_FILE_PATH = strFile.Substring(0, intPos);
                this.txtOutputPath3.Text = strFile;

                // オプションダイアログで既定のフォルダとして保存してある
                otpreg.SetDefaultPath(strDEFAULT_FILE_PATH);
                otpreg.SetDefaultKey();
            }
            otpreg.CloseSubKey();
        }

        private void lblSimulationCount_Click(object sender, EventArgs e)
        {

        }
    }
}
