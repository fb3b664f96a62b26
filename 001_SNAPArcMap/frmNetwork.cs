/*
 * Collects a network layer, field choices, a direction option and three output paths, then hands
 * them to an ITopology object and runs it. The topology-taking constructor fills the three path
 * boxes from a directory kept in the registry plus fixed default names. On load, the layer combo
 * box is filled from the topology, and the form closes if it stays empty. Execute checks the
 * paths, copies every setting onto m_Network, calls Excecute and closes. Each Save button picks
 * one path and writes its directory back to the registry as the new default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;

namespace SNAP_ArcMap
{
	public class frmNetwork : frmbaseNetwork
	{
		/// <summary>
		/// Receives every setting chosen on this form and does the actual work. Only the
		/// topology-taking constructor sets it; the parameterless one leaves it null, which
		/// frmNetwork_Load would dereference.
		/// </summary>
		ITopology m_Network;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblOutputPath3;
		private System.Windows.Forms.TextBox txtOutputPath3;
		protected System.Windows.Forms.Button btnSave3;

		/// <summary>
		/// These default names seed both the initial path text boxes and the matching save dialog's
		/// file name.
		/// </summary>
		string pvDefaultFileNameSHPPolyline = "LORDATORNetworkSgt";
		string pvDefaultFileNameSHPPoint = "LORDATORNetworkPt";
		string pvDefaultFileNameLink = "LORDATORNetworkLink";


		public frmNetwork()
		{
			InitializeComponent();
		}
		public frmNetwork(ITopology network)
			:base(network)
		{
			InitializeComponent();

			m_Network = network;

			//Create Output Directory Path from the register
			TSControlRegister.PSControlRegister reg= new TSControlRegister.PSControlRegister();
			// The registry key is opened, read and closed at once. With a stored default of
			// C:\out, txtOutputPath1 becomes C:\out\LORDATORNetworkSgt.
			reg.OpenSubKey();
			string pvDefaultPath=reg.GetDefaultKey();
			reg.CloseSubKey();

			txtOutputPath1.Text=pvDefaultPath +System.IO.Path.DirectorySeparatorChar+pvDefaultFileNameSHPPolyline;
			txtOutputPath2.Text=pvDefaultPath +System.IO.Path.DirectorySeparatorChar+pvDefaultFileNameSHPPoint;
			txtOutputPath3.Text=pvDefaultPath +System.IO.Path.DirectorySeparatorChar+pvDefaultFileNameLink;

		}

		private void frmNetwork_Load(object sender, System.EventArgs e)
		{

			// If the topology offers no network layer, a message is shown and the form closes
			// before the user can act.
			m_Network.SetNetworkLayerNameToComboBox(this.cboNetwork_Layer);
			if(this.cboNetwork_Layer.Items.Count==0)
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_32, "Error",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.Close();
			}
		}


		
		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			bool rtn;

			//Lordator polyline file name
			string outpath1 = this.txtOutputPath1.Text.Trim();
			if (outpath1 == "")
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_33, "Error",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cmmnFunction.FocusTextBox(this.txtOutputPath1);
				return ;
			}
			string dir1="";
			string fname1="";
			// A false return stops execution with nothing stored for this path. Dir1 and FileName1
			// are assigned only after a successful split.
			rtn=cmmnFunction.GetDirAndFileName(outpath1, ref dir1, ref fname1, false);
			if(rtn==false){return ;}
			m_Network.Dir1=dir1;
			m_Network.FileName1 =fname1;

			//Lordator Point file name
			string outpath2 = this.txtOutputPath2.Text.Trim();
			if (outpath2 == "")
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_34, "Error",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cmmnFunction.FocusTextBox(this.txtOutputPath2);
				return ;
			}
			string dir2="";
			string fname2="";
			rtn=cmmnFunction.GetDirAndFileName(outpath2, ref dir2, ref fname2, false);
			if(rtn==false){return ;}

			// Directory and file name are compared as separate strings with ordinal,
			// case-sensitive equality, so C:\Out\a and c:\out\a count as different.
			if(dir1 ==dir2 && fname1==fname2)
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_35, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;

			}

			// Dir1 and FileName1 were already written, so a failure from here on leaves m_Network
			// partly updated.
			m_Network.Dir2=dir2;
			m_Network.FileName2 =fname2;

			//Lordator Link file name
			string outpath3 = this.txtOutputPath3.Text.Trim();
			if (outpath3 == "")
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_34, "Error",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cmmnFunction.FocusTextBox(this.txtOutputPath3);
				return ;
			}
			string dir3="";
			string fname3="";
			rtn=cmmnFunction.GetDirAndFileName(outpath3, ref dir3, ref fname3, false);
			if(rtn==false){return ;}

			if(dir1 ==dir2 && fname1==fname2)
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_35, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Together with the checks before and after it, this rejects any pair of the three
			// outputs that share both directory and name.
			if(dir2 ==dir3 && fname2==fname3)
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_35, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if(dir1 ==dir3 && fname1==fname3)
			{
				MessageBox.Show(SNAP_ArcMap.Properties.Resources.MSG_35, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			m_Network.Dir3=dir3;
			m_Network.FileName3 =fname3;


			//is network 3D?
			m_Network.Network_3D =false;


			//modify fields
			m_Network.Network_Layer=this.cboNetwork_Layer.Text;
			m_Network.Network_GroupNoField =this.cboNetwork_GroupNoField.Text;
			m_Network.Network_LogicalLengthField = this.cboNetwork_LogicalLenFld.Text;
					//directed network options
			m_Network.DirectedField =this.cboDirectedField.Text;
			// Direction is coded as 0 (non-directed or no button checked), 1 (outward) or 2
			// (inward). Inward is tested last, so it would win if both were checked.
			int direction=0;
			if (this.radOutward.Checked ==true)
			{direction=1;}
			if (this.radInward .Checked ==true)
			{direction=2;}
			m_Network.Direction =direction;


			// The wait cursor covers only the synchronous Excecute call, and the form closes
			// afterwards whatever happened.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			m_Network.Excecute ();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnSave1_Click(object sender, System.EventArgs e)
		{
		
			// The key stays open across the dialog, so the default directory can be written back
			// on OK. It is closed after the if, on both OK and cancel.
			TSControlRegister.PSControlRegister reg= new TSControlRegister.PSControlRegister();
			reg.OpenSubKey();
			string pvDefaultPath=reg.GetDefaultKey();

			this.svFileDlg.FileName = this.pvDefaultFileNameSHPPolyline;
			this.svFileDlg.InitialDirectory = pvDefaultPath;

			this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
			this.svFileDlg.RestoreDirectory = true;

			if (svFileDlg.ShowDialog() == DialogResult.OK)
			{
				// Process input if the user clicked OK.
				string outpath = svFileDlg.FileName;
				string[] fileNames;
				fileNames = svFileDlg.FileNames;

				// The output directory path
				string outdir = outpath.Substring(0, outpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)); 

				this.txtOutputPath1.Text=outpath;

				//Store Directory in Register
				reg.SetDefaultPath(outdir);
				reg.SetDefaultKey();

			}
			reg.CloseSubKey();

		}


		/// <summary>
		/// Same flow as btnSave1_Click, for the point output path.
		/// </summary>
		private void btnSave2_Click(object sender, System.EventArgs e)
		{

			TSControlRegister.PSControlRegister reg= new TSControlRegister.PSControlRegister();
			reg.OpenSubKey();
			string pvDefaultPath=reg.GetDefaultKey();

			this.svFileDlg.FileName = this.pvDefaultFileNameSHPPoint;
			this.svFileDlg.InitialDirectory = pvDefaultPath;

			this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
			this.svFileDlg.RestoreDirectory = true;


			if (svFileDlg.ShowDialog() == DialogResult.OK)
			{
				// Process input if the user clicked OK.
				string outpath = svFileDlg.FileName;
				string[] fileNames;
				fileNames = svFileDlg.FileNames;

				string outdir = outpath.Substring(0, outpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)); 

				this.txtOutputPath2.Text=outpath;

				//Store Directory in Register
				reg.SetDefaultPath(outdir);
				reg.SetDefaultKey();

			}
			reg.CloseSubKey();
		}

		/// <summary>
		/// Same flow as btnSave1_Click, for the link output path.
		/// </summary>
		private void btnSave3_Click(object sender, System.EventArgs e)
		{

			TSControlRegister.PSControlRegister reg= new TSControlRegister.PSControlRegister();
			reg.OpenSubKey();
			string pvDefaultPath=reg.GetDefaultKey();

			this.svFileDlg.FileName = this.pvDefaultFileNameLink;
			this.svFileDlg.InitialDirectory = pvDefaultPath;

			this.svFileDlg.Title = SNAP_ArcMap.Properties.Resources.MSG_249;
			this.svFileDlg.RestoreDirectory = true;


			if (svFileDlg.ShowDialog() == DialogResult.OK)
			{
				// Process input if the user clicked OK.
				string outpath = svFileDlg.FileName;
				string[] fileNames;
				fileNames = svFileDlg.FileNames;

				string outdir = outpath.Substring(0, outpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)); 

				this.txtOutputPath3.Text=outpath;

				//Store Directory in Register
				reg.SetDefaultPath(outdir);
				reg.SetDefaultKey();

			}
			reg.CloseSubKey();
		}


		#region "Terminate"

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region "Windows 游쬃쟪짼쩌쭕"
		/// <summary>
		/// Adds the third output row to the inherited output group, applies the localized resources
		/// and wires the handlers. Each SetChildIndex(…, 0) moves a control to the front, so the
		/// last one called, btnSave3, ends on top.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNetwork));
            this.lblOutputPath3 = new System.Windows.Forms.Label();
            this.txtOutputPath3 = new System.Windows.Forms.TextBox();
            this.btnSave3 = new System.Windows.Forms.Button();
            this.grpNetwork.SuspendLayout();
            this.grpDirectedOption.SuspendLayout();
            this.grpOutputPath.SuspendLayout();
            this.grpPointType.SuspendLayout();
            this.SuspendLayout();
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
            this.grpOutputPath.Controls.Add(this.btnSave3);
            this.grpOutputPath.Controls.Add(this.txtOutputPath3);
            this.grpOutputPath.Controls.Add(this.lblOutputPath3);
            resources.ApplyResources(this.grpOutputPath, "grpOutputPath");
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath3, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath3, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.grpPointType, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.lblOutputPath1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.txtOutputPath1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave1, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave2, 0);
            this.grpOutputPath.Controls.SetChildIndex(this.btnSave3, 0);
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
            // lblOutputPath3
            // 
            resources.ApplyResources(this.lblOutputPath3, "lblOutputPath3");
            this.lblOutputPath3.Name = "lblOutputPath3";
            // 
            // txtOutputPath3
            // 
            resources.ApplyResources(this.txtOutputPath3, "txtOutputPath3");
            this.txtOutputPath3.Name = "txtOutputPath3";
            // 
            // btnSave3
            // 
            this.btnSave3.Image = SNAP_ArcMap.Properties.Resources.openimg;
            resources.ApplyResources(this.btnSave3, "btnSave3");
            this.btnSave3.Name = "btnSave3";
            this.btnSave3.UseVisualStyleBackColor = true;
            this.btnSave3.Click += new System.EventHandler(this.btnSave3_Click);
            // 
            // frmNetwork
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "frmNetwork";
            this.Load += new System.EventHandler(this.frmNetwork_Load);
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
