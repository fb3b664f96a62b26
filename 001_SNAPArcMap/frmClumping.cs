/*
 * Collects the settings for a clumping-index run from the dialog, copies them onto the IBasicPoint
 * object passed to the constructor, and starts the run. The constructor pre-fills the output path
 * from the default folder that PSControlRegister holds. On load, the same object fills the network
 * and point layer lists, and the form closes if either list is empty. btnExecute_Click checks the
 * buffer and the output path, returning with the form still open when a check fails, then writes
 * every setting, calls Excecute and closes. btnSave1_Click lets the user pick the CSV file and
 * stores its folder back as the new default.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.ADF.COMSupport;


namespace SNAP_ArcMap
{
    public partial class frmClumping : frmbaseBasicPoint
    {
        /// <summary>
        /// File name, without extension, used both in the initial output path and as the save
        /// dialog's suggested name.
        /// </summary>
        private string pvDefaultFileName = "LORDATORClump";
        /// <summary>
        /// Object that lists layers for the combo boxes, receives every setting and runs the
        /// analysis; only the constructor that takes an IBasicPoint sets it.
        /// </summary>
        private IBasicPoint m_Clumping;
        public frmClumping()
        {
            InitializeComponent();
        }

        public frmClumping(IBasicPoint clumping) : base(clumping)
        {

            InitializeComponent();

            this.m_Clumping = clumping;

            // The stored default folder, a separator, the default name and ".csv" make the initial
            // path; for example, folder C:\out gives C:\out\ plus the default name plus .csv.
            TSControlRegister.PSControlRegister reg = new TSControlRegister.PSControlRegister();
            reg.OpenSubKey();
            string strPath = reg.GetDefaultKey();
            reg.CloseSubKey();
            this.txtOutputPath1.Text = strPath + System.IO.Path.DirectorySeparatorChar + pvDefaultFileName + @".csv";
        }

        private void frmClumping_Load(object sender, EventArgs e)
        {
            //1. Network layer
            this.m_Clumping.SetNetworkLayerNameToComboBox(this.cboNetwork_Layer);
            // With no network layer there is nothing to analyse, so the form warns and closes; the
            // return skips filling the point layer list.
            if (this.cboNetwork_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_8, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }

            //2. Basic point layer
            this.m_Clumping.SetPointLayerNameToComboBox(this.cboBasicPoint_Layer);
            if (this.cboBasicPoint_Layer.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_9, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }

        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            //0. Check basic point buffer distance
            double dBuffer = 0;

            // A blank box is accepted and leaves the buffer at 0. Non-blank text must pass
            // CheckTextBoxOfNumber, and if it fails the method returns so the user can correct it.
            if ((this.txtBasicPoint_Buffer.Text.Trim() != "") && (!cmmnFunction.CheckTextBoxOfNumber(ref dBuffer, this.txtBasicPoint_Buffer, false)))
            {
                return;
            }
            this.m_Clumping.BasicPoint_Buffer = dBuffer;

            //1. Check output path for Clumping Index
            string strSavePath = this.txtOutputPath1.Text.Trim();
            if (strSavePath == "")
            {
                System.Windows.Forms.MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_10, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(this.txtOutputPath1);
                return;
            }


            //2. Check seperatly output path to folder and file name
            string strDir = "";
            string strName = "";
            // Splits the trimmed path into folder and file name; on false the method returns and
            // nothing after this point is written.
            bool bReturn = cmmnFunction.GetDirAndFileName(strSavePath, ref strDir, ref strName, false);
            if (bReturn == false)
            {
                return;
            }

            //3. save path for clumping index 
            this.m_Clumping.Dir1 = strDir;
            this.m_Clumping.FileName1 = strName;

            //4. Analysis network dimension
            this.m_Clumping.Network_3D = false;
            this.m_Clumping.Network_Layer = this.cboNetwork_Layer.Text;
            this.m_Clumping.Network_GroupNoField = this.cboNetwork_GroupNoField.Text;
            this.m_Clumping.Network_LogicalLengthField = this.cboNetwork_LogicalLenFld.Text;


            //5. Directed option
            this.m_Clumping.DirectedField = this.cboDirectedField.Text;
            // Direction code is 0 when neither option is checked, 1 for outward and 2 for inward;
            // inward is tested last, so it wins if both are checked.
            int intDirection = 0;
            if (radOutward.Checked) { intDirection = 1; }
            if (radInward.Checked) { intDirection = 2; }
            this.m_Clumping.Direction = intDirection;

            //6. Basic point
            this.m_Clumping.BasicPoint_Layer = this.cboBasicPoint_Layer.Text;
            this.m_Clumping.BasicPoint_GroupNoField = this.cboBasicPoint_GroupNoField.Text;

            // The wait cursor stays up for the whole run, and the form closes as soon as Excecute
            // returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.m_Clumping.Excecute();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSave1_Click(object sender, EventArgs e)
        {
            TSControlRegister.PSControlRegister reg = new TSControlRegister.PSControlRegister();
            reg.OpenSubKey();
            string strPath = reg.GetDefaultKey();

            // The dialog opens in the stored default folder with the default name and a csv
            // extension.
            this.svFileDlg.FileName = pvDefaultFileName;
            this.svFileDlg.InitialDirectory = strPath;
            this.svFileDlg.DefaultExt = "csv";
            this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
            this.svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string strFullName = this.svFileDlg.FileName;                        //full path
                string strName = this.svFileDlg.FileNames[0];
                string strFolder = strFullName.Substring(0, strFullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));      //directory


                this.txtOutputPath1.Text = strFullName;

                // Writes the chosen folder as the new default, so the next dialog and the next
                // form start there; this happens only when the user confirms.
                reg.SetDefaultPath(strFolder);
                reg.SetDefaultKey();
            }

            // The subkey is closed whether or not the dialog was confirmed.
            reg.CloseSubKey();

        }

        private void grpNetwork_Enter(object sender, EventArgs e)
        {

        }

        private void lblNetwork_Layer_Click(object sender, EventArgs e)
        {

        }

        private void chkNetwork_3D_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void cboNetwork_Layer_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cboNetwork_GroupNoField_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cboNetwork_LogicalLenFld_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void lblNetwork_GroupNoField_Click(object sender, EventArgs e)
        {

        }

        private void lblNetwork_LogicalLenFld_Click(object sender, EventArgs e)
        {

        }
    }
}
