/*
 * A dialog that collects settings for a basic-point-to-basic-point distance run, copies them into
 * an IBasicPoint object and calls its Excecute. The constructor fills in the output path from a
 * registry default. Load fills the layer combo boxes and closes the dialog if no layers are found.
 * Execute checks the buffer and output path before copying control values and running. Save lets
 * the user pick a path and stores its directory as the new default.
 */
using System.Windows.Forms;
using SNAP_ArcMap.Properties;

namespace SNAP_ArcMap
{
    public partial class frmB2BDistance : frmbaseBasicPoint
    {
        /// <summary>
        /// Used both for the path built in the constructor and as the starting name in the save
        /// dialog.
        /// </summary>
        private string pvDefaultFileName = "SANETB2B";
        private IBasicPoint m_B2BDistance;

        /// <summary>
        /// With this constructor m_B2BDistance stays null; the Load and Execute handlers rely on
        /// the other constructor.
        /// </summary>
        public frmB2BDistance()
        {
            InitializeComponent();
        }

        public frmB2BDistance(IBasicPoint B2BDistance) : base(B2BDistance)
        {
            InitializeComponent();
            m_B2BDistance = B2BDistance;


            //Setting of default output path
            TSControlRegister.PSControlRegister pPSControlRegister;
            // The registry subkey is opened and closed around the read; a default key "C:\data"
            // gives "C:\data\SANETB2B.csv".
            pPSControlRegister = new TSControlRegister.PSControlRegister();
            pPSControlRegister.OpenSubKey();
            string DefaultPath; //DefaultKey
            DefaultPath = pPSControlRegister.GetDefaultKey();
            pPSControlRegister.CloseSubKey();
            txtOutputPath1.Text = DefaultPath + System.IO.Path.DirectorySeparatorChar + pvDefaultFileName + ".csv";
        }

        
        private void frmB2BDistance_Load(object sender, System.EventArgs e)
        {
            //NetworkDataset

            //Initial NetworkDataset layer name
            m_B2BDistance.SetNetworkLayerNameToComboBox(cboNetwork_Layer);
            if (cboNetwork_Layer.Items.Count == 0)
            {
                MessageBox.Show(Resources.MSG_1, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Close then return, so point layers are not looked up once no network layer was
                // found.
                Close();
                return;
            }

            //BasicPointLayer
            m_B2BDistance.SetPointLayerNameToComboBox(cboBasicPoint_Layer);
            if (cboBasicPoint_Layer.Items.Count == 0)
            {
                MessageBox.Show(Resources.MSG_2, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
            }

        }

        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            bool ret;
            double dblBuffer = 0;

            //Buffer
            if (txtBasicPoint_Buffer.Text.Trim() != "")
            {
                // An empty buffer stays 0; text that fails the numeric check leaves the handler
                // without running anything.
                if (!cmmnFunction.CheckTextBoxOfNumber(ref dblBuffer,
                    txtBasicPoint_Buffer, false)) return;
            }
            m_B2BDistance.BasicPoint_Buffer = dblBuffer;
           
           
            //Output file path
            string strOutputPath = txtOutputPath1.Text.Trim();
            if (strOutputPath == "")
            { 
                MessageBox.Show(Resources.MSG_3, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return; 
            }
            string strDir="";
            string strFileName="";
            // Splits the path into directory and file name; a false result ends the handler, since
            // the helper reports its own problem.
            ret = cmmnFunction.GetDirAndFileName(strOutputPath,
                ref strDir, ref strFileName, false);
            if (!ret) { return; }
            m_B2BDistance.Dir1 = strDir;
            m_B2BDistance.FileName1 = strFileName;
            

            /////////////////////////////////////////////////////////////
            //NetworkDataset
            m_B2BDistance.Network_3D = false;
            m_B2BDistance.Network_Layer = cboNetwork_Layer.Text;
            m_B2BDistance.Network_GroupNoField = cboNetwork_GroupNoField.Text;
            m_B2BDistance.Network_LogicalLengthField = cboNetwork_LogicalLenFld.Text;
            m_B2BDistance.DirectedField = cboDirectedField.Text;
            // Stays 0 when neither direction radio button is checked.
            int intDirection = 0;
            if (radOutward.Checked) {intDirection = 1;}
            if (radInward.Checked) { intDirection = 2; }
            m_B2BDistance.Direction = intDirection;

            //BasicPoint
            m_B2BDistance.BasicPoint_Layer = cboBasicPoint_Layer.Text;
            m_B2BDistance.BasicPoint_GroupNoField = cboBasicPoint_GroupNoField.Text;

            /////////////////////////////////////////////////////////////
            //Cursor
            Cursor.Current = Cursors.WaitCursor;

            //Execute
            m_B2BDistance.Excecute();

            Cursor.Current = Cursors.Default;

            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnSave1_Click(object sender, System.EventArgs e)
        {
            TSControlRegister.PSControlRegister pPSControlRegister;
            pPSControlRegister = new TSControlRegister.PSControlRegister();
            pPSControlRegister.OpenSubKey();
            string DefaultPath; //DefaultKey
            DefaultPath = pPSControlRegister.GetDefaultKey();

            // The dialog opens in the stored default directory with the default file name and a
            // csv extension.
            svFileDlg.FileName = pvDefaultFileName;
            svFileDlg.InitialDirectory = DefaultPath;
            svFileDlg.DefaultExt = "csv";
            svFileDlg.Title = Resources.MSG_249;
            svFileDlg.RestoreDirectory = true;
            if (svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string strOutputPath = svFileDlg.FileName;
                string strFileName = svFileDlg.FileNames[0];
                string strDir;
                // Directory is everything before the last separator, so "C:\out\res.csv" gives
                // "C:\out", which becomes the default for the next dialog.
                strDir = strOutputPath.Substring(0, strOutputPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                txtOutputPath1.Text = strOutputPath;

                pPSControlRegister.SetDefaultPath(strDir);
                pPSControlRegister.SetDefaultKey();
            }
            // Runs whether or not the user confirmed, closing the key opened at the top.
            pPSControlRegister.CloseSubKey();
        }
        
    }
}
