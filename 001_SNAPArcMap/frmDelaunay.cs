/*
 * Collects the inputs for a Delaunay run on an IBasicPoint object and starts the run. The
 * constructor fills both output path boxes from the default directory read through
 * PSControlRegister. The Load handler closes the form at once when either layer list comes back
 * empty. The Execute handler checks the text boxes, copies every setting onto m_Delaunay, calls
 * Excecute and then closes the form. The two save buttons let the user pick output paths and store
 * the chosen directory as the new default, so later forms open there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.ADF.COMSupport;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesGDB;
using SNAPLib;
using SNAP_ArcMap.Properties;

namespace SNAP_ArcMap
{
    public class frmDelaunay : frmbaseBasicPoint
    {
        /// <summary>
        /// The same object is handed to the base constructor; every setting is written to it and it
        /// performs the run.
        /// </summary>
        IBasicPoint m_Delaunay;

        /// <summary>
        /// Default file names without extension, used both for the first text box values and as the
        /// save dialog's suggested name; the Sgt name goes with output 1 (polyline) and the Pt name
        /// with output 2 (point).
        /// </summary>
        string pvDefaultFileNameSHPPolyline = "LORDATORDelaunaySgt";
        string pvDefaultFileNameSHPPoint = "LORDATORDelaunayPt";

        private System.ComponentModel.IContainer components = null;
        public frmDelaunay()
        {
            InitializeComponent();
        }
        /// <summary>
        /// With a stored default directory D, the boxes start as D, the platform separator, then
        /// the default name, for example D/LORDATORDelaunaySgt on a slash-separated system.
        /// </summary>
        public frmDelaunay(IBasicPoint delaunay)
            : base(delaunay)
        {
            InitializeComponent();

            m_Delaunay = delaunay;

            // The sub key is opened only long enough to read the default path and is closed before
            // the form is used.
            TSControlRegister.PSControlRegister pRegister;
            pRegister = new TSControlRegister.PSControlRegister();
            pRegister.OpenSubKey();
            string strPath = pRegister.GetDefaultKey();
            pRegister.CloseSubKey();

            this.txtOutputPath1.Text = strPath + System.IO.Path.DirectorySeparatorChar + this.pvDefaultFileNameSHPPolyline;
            this.txtOutputPath2.Text = strPath + System.IO.Path.DirectorySeparatorChar + this.pvDefaultFileNameSHPPoint;
        }
        /// <summary>
        /// The network layer list is filled and checked first; when it is empty the form shows
        /// MSG_20 and closes without filling the point layer list.
        /// </summary>
        private void frmDelaunay_Load(object sender, System.EventArgs e)
        {
            m_Delaunay.SetNetworkLayerNameToComboBox(this.cboNetwork_Layer);
            if (this.cboNetwork_Layer.Items.Count == 0)
            {
                MessageBox.Show(Resources.MSG_20, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }
            m_Delaunay.SetPointLayerNameToComboBox(this.cboBasicPoint_Layer);
            if (this.cboBasicPoint_Layer.Items.Count == 0)
            {
                MessageBox.Show(Resources.MSG_21, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
        }
        /// <summary>
        /// Checks run in this order: buffer, point output path, polyline output path, duplicate
        /// check. Any failure returns with the form still open and Excecute not called; settings
        /// assigned before the failing check stay on m_Delaunay.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            #region "入力チェック"

            // A blank buffer box means a buffer of 0; a non-numeric entry stops here, and
            // CheckTextBoxOfNumber shows the message.
            double dblTempBasicPoint_Buffer = 0;
            if (this.txtBasicPoint_Buffer.Text.Trim() != "")
            {
                if (cmmnFunction.CheckTextBoxOfNumber(ref dblTempBasicPoint_Buffer, this.txtBasicPoint_Buffer, false) == false)
                {
                    return;
                }
            }
            m_Delaunay.BasicPoint_Buffer = dblTempBasicPoint_Buffer;


            ///===ファイル名・ディレクトリの取得処理
            bool blnFileResult;
            string strTempDirPath2 = "";
            string strTempFileName2 = "";

            // The point output is optional: when the box is blank, Dir2 and FileName2 are not
            // assigned and the temporary values stay empty strings.
            string strPath2 = this.txtOutputPath2.Text.Trim();
            if (strPath2 != "")
            {
                blnFileResult = cmmnFunction.GetDirAndFileName(strPath2, ref strTempDirPath2, ref strTempFileName2, true);
                if (blnFileResult == false)
                {
                    return;
                }
                m_Delaunay.Dir2 = strTempDirPath2;
                m_Delaunay.FileName2 = strTempFileName2;
            }

            string strTempDirPath1 = "";
            string strTempFileName1 = "";

            // The polyline output is required; a blank path shows MSG_22 and puts focus back in
            // its box.
            string strPath1 = this.txtOutputPath1.Text.Trim();
            if (strPath1 == "") 
            {
                MessageBox.Show(Resources.MSG_22, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmmnFunction.FocusTextBox(this.txtOutputPath1);
                return;
            }

            ///===ファイル名・ディレクトリの取得処理
            blnFileResult = cmmnFunction.GetDirAndFileName(strPath1, ref strTempDirPath1, ref strTempFileName1, true);
            if (blnFileResult == false)
            {
                return;
            }

            // Rejects the case where both boxes resolve to the same directory and file name,
            // because one output would then overwrite the other.
            if (strTempDirPath1 == strTempDirPath2 && strTempFileName1 == strTempFileName2)
            {
                MessageBox.Show(Resources.MSG_23, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            m_Delaunay.Dir1 = strTempDirPath1;
            m_Delaunay.FileName1 = strTempFileName1;
            m_Delaunay.Output_Node = this.chkNode.Checked;
            m_Delaunay.Output_AccessPoint = this.chkAccessPoint.Checked;
            m_Delaunay.Output_BoundaryPoint = this.chkBoundaryPoint.Checked;
            // Always set to false here.
            m_Delaunay.Network_3D = false;

            m_Delaunay.Network_Layer = this.cboNetwork_Layer.Text;

            m_Delaunay.Network_GroupNoField = this.cboNetwork_GroupNoField.Text;
            m_Delaunay.Network_LogicalLengthField = this.cboNetwork_LogicalLenFld.Text;
            m_Delaunay.DirectedField = this.cboDirectedField.Text;
            // 0 means neither radio button is checked, 1 outward, 2 inward; inward is tested last,
            // so it would win if both were set.
            int intDirection = 0;
            if (radOutward.Checked) { intDirection = 1; }
            if (radInward.Checked) { intDirection = 2; }
            m_Delaunay.Direction = intDirection;

            m_Delaunay.BasicPoint_Layer = this.cboBasicPoint_Layer.Text;
            m_Delaunay.BasicPoint_GroupNoField = this.cboBasicPoint_GroupNoField.Text;

            #endregion

            // The wait cursor covers only the synchronous Excecute call, and the form closes right
            // after it whatever Excecute did.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            m_Delaunay.Excecute();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            this.Close();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Suggests the polyline default name in the stored default directory. On OK the full path
        /// goes into the first box, and its directory, cut at the last separator, is saved as the
        /// new default. Cancel changes neither, and the sub key is closed in both cases.
        /// </summary>
        private void btnSave1_Click(object sender, EventArgs e)
        {
            TSControlRegister.PSControlRegister pRegister;
            pRegister = new TSControlRegister.PSControlRegister();
            pRegister.OpenSubKey();
            string strPath = pRegister.GetDefaultKey();

            this.svFileDlg.FileName = pvDefaultFileNameSHPPolyline;
            this.svFileDlg.InitialDirectory = strPath;
            this.svFileDlg.Title = Resources.MSG_249;
            this.svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string strFilePath = svFileDlg.FileName;
                string strFileName = svFileDlg.FileNames[0];

                string strTempDirPath = strFilePath.Substring(0, strFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                this.txtOutputPath1.Text = strFilePath;

                pRegister.SetDefaultPath(strTempDirPath);
                pRegister.SetDefaultKey();
            }

            pRegister.CloseSubKey();
        }
        /// <summary>
        /// Works the same way as btnSave1_Click, but for the point output and the second box.
        /// </summary>
        private void btnSave2_Click(object sender, EventArgs e)
        {
            TSControlRegister.PSControlRegister pRegister;
            pRegister = new TSControlRegister.PSControlRegister();
            pRegister.OpenSubKey();
            string strPath = pRegister.GetDefaultKey();

            this.svFileDlg.FileName = pvDefaultFileNameSHPPoint;
            this.svFileDlg.InitialDirectory = strPath;
            this.svFileDlg.Title = Resources.MSG_249;
            this.svFileDlg.RestoreDirectory = true;

            if (this.svFileDlg.ShowDialog() == DialogResult.OK)
            {
                string strFilePath = svFileDlg.FileName;
                string strFileName = svFileDlg.FileNames[0];

                string strTempDirPath = strFilePath.Substring(0, strFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                this.txtOutputPath2.Text = strFilePath;

                pRegister.SetDefaultPath(strTempDirPath);
                pRegister.SetDefaultKey();
            }

            pRegister.CloseSubKey();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer code that applies the localized layout and text from the resource file to the
        /// inherited controls and wires the button and Load handlers; layout is suspended for the
        /// group boxes while this runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDelaunay));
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
            // frmDelaunay
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "frmDelaunay";
            this.Load += new System.EventHandler(this.frmDelaunay_Load);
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
