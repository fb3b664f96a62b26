/*
 * Shows this machine's PC ID and its registered license key, and lets the user register or delete
 * a key. init reads both values through SNAPLib and shows each as five hyphen-separated groups of
 * four characters. When the stored key passes CheckLicenseKey, init locks the key box, shows the
 * valid period and offers Delete instead of Register. Registering strips hyphens and spaces,
 * requires exactly 20 characters, checks the key against the PC ID, writes it under the current
 * user's registry and reruns init. Deleting also reruns init, so init sets the controls' state in
 * every case.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;

using SNAPLib;

namespace SNAP_ArcMap
{
    public partial class frmLicenseReg : Form
    {
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER where btnRegster_Click stores the key.
        /// </summary>
        const string pvSubKey = @"SOFTWARE\LORDATOR\APS";
        RegistryKey pvRegKey = null;

        public frmLicenseReg()
        {
            InitializeComponent();
            init();
        }

        /// <summary>
        /// Runs at construction and again after each register or delete, so the form always
        /// reflects the current key.
        /// </summary>
        private void init()
        {
            SNAPLib.SNAPLib lib = new SNAPLib.SNAPLib();

            string strPCID = "                    ";
            strPCID = lib.GetPCID();    // 20 chars

            // The Substring calls need at least 20 characters, or they throw
            // ArgumentOutOfRangeException; a 20-character ID becomes 24 characters in the same
            // layout as the designer placeholder 0000-0000-0000-0000-0000.
            txtPCID.Text = strPCID.Substring(0, 4) + "-";
            txtPCID.Text += strPCID.Substring(4, 4) + "-";
            txtPCID.Text += strPCID.Substring(8, 4) + "-";
            txtPCID.Text += strPCID.Substring(12, 4) + "-";
            txtPCID.Text += strPCID.Substring(16, 4);

            string strRegKey = "";
            strRegKey=lib.GetLicenseKey();  // 20 chars
            // An empty stored key takes the else branch, which clears and unlocks the key box,
            // hides the period and message, and enables Register.
            if(strRegKey.Length>0)
            {
                string a = "";
                string b = "";
                // A return of 0 means the key matches this PC ID; a and b then hold the start and
                // end of the valid period.
                if(lib.CheckLicenseKey(strPCID,strRegKey,ref a,ref b)==0)
                {
                    txtLicenseKey.Text = strRegKey.Substring(0, 4) + "-";
                    txtLicenseKey.Text += strRegKey.Substring(4, 4) + "-";
                    txtLicenseKey.Text += strRegKey.Substring(8, 4) + "-";
                    txtLicenseKey.Text += strRegKey.Substring(12, 4) + "-";
                    txtLicenseKey.Text += strRegKey.Substring(16, 4);

                    txtLicenseKey.ReadOnly = true;
                    // a and b are read as digit strings: characters 0-3 are the year, 4-5 the
                    // month and 6-7 the day. The "d" format then shows each date in the current
                    // culture's short date form.
                    DateTime dtFrom = new DateTime(int.Parse(a.Substring(0, 4)), int.Parse(a.Substring(4, 2)), int.Parse(a.Substring(6, 2)));
                    DateTime dtTo = new DateTime(int.Parse(b.Substring(0, 4)), int.Parse(b.Substring(4, 2)), int.Parse(b.Substring(6, 2)));

                    lblFrom.Text = dtFrom.ToString("d");
                    lblTo.Text = dtTo.ToString("d");
                    lblMessage.Text = "Right license key";
                    lblPeriod.Visible = true;
                    lblFrom.Visible = true;
                    lblTo.Visible = true;
                    lblH.Visible = true;
                    lblMessage.Visible = true;
                    btnDelete.Visible = true;
                    btnRegster.Enabled = false;
                }
            }
            else
            {
                txtLicenseKey.Text = "";
                txtLicenseKey.ReadOnly = false;
                lblPeriod.Visible = false;
                lblFrom.Visible = false;
                lblTo.Visible = false;
                lblH.Visible = false;
                lblMessage.Visible = false;
                btnDelete.Visible = false;
                btnRegster.Enabled = true;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {


            DialogResult result1 = MessageBox.Show("Will you delete the license key?", "Delete license key", MessageBoxButtons.OKCancel);
            // The key is deleted only after the user confirms with OK.
            if (result1 == DialogResult.OK)
            {
                SNAPLib.SNAPLib lib = new SNAPLib.SNAPLib();
                lib.DeleteLicenseKey();
                init();
                return;

            }
        }

        private void btnRegster_Click(object sender, EventArgs e)
        {

            string strLicenseKey = txtLicenseKey.Text;
            // Accepts the key with or without the display hyphens and spaces; for example, the
            // 24-character 1111-2222-3333-4444-5555 becomes 20 characters.
            strLicenseKey = strLicenseKey.Replace("-", "");
            strLicenseKey = strLicenseKey.Replace(" ", "");
            if (strLicenseKey.Length != 20)
            {
                lblMessage.Text = "Invalide key";
                lblMessage.Visible = true;
            }
            else
            {
                SNAPLib.SNAPLib lib = new SNAPLib.SNAPLib();
                string a = "";
                string b = "";
                string strPCID = "";
                strPCID = lib.GetPCID();
                // Only a key that passes the check against this PC's ID is stored, under the value
                // name Key; init then refreshes the display.
                if (lib.CheckLicenseKey(strPCID, strLicenseKey, ref a, ref b) == 0)
                {
                    pvRegKey = Registry.CurrentUser.CreateSubKey(pvSubKey);
                    pvRegKey.SetValue("Key", strLicenseKey);
                    pvRegKey.Close();
                    init();
                }
                else
                {
                    lblMessage.Text = "Invalide key";
                    lblMessage.Visible = true;
                }
            }
        }
    }
}
