/*
 * Runs the add-in's analyses end to end on the host application that JobHost fills with shapefile
 * layers. Each test configures an analysis object (network via SetNetwork, point layers, output
 * folder and name) and calls Excecute, or drives a dialog. Scripted buttons answer every message
 * box. Asserts then check the map's layers, written shapefiles and CSV files. Other tests store
 * settings in the registry and restore them, resolve toolbar and menu items to commands, and try
 * keys on the licence form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using Microsoft.Win32;
using SNAP_ArcMap;
using Xunit;

namespace SNAP.Tests
{
    /// <summary>
    /// The network jobs through their analysis classes as the commands create them: Voronoi, B2B, B2NB, topology,
    /// the network check every analysis runs, settings, licence registration and the wiring of the menus.
    /// </summary>
    public class NetworkJobTests : JobHost
    {
        // A street along x from 0 to 300 in three 100 m links, and one link to the side at x = 100
        private static readonly double[][] m_aryStreet = {
            new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 200, 0 }, new double[] { 200, 0, 300, 0 }, new double[] { 100, 0, 100, 80 } };

        /// <summary>
        /// Prepares a base-to-base run on "net" and the points of "pts" keyed by ID, writing
        /// strName into the test folder; the caller still runs Excecute.
        /// </summary>
        private amB2BDistance B2B(string strName)
        {
            amB2BDistance am = new amB2BDistance(m_application);
            SetNetwork(am);
            am.BasicPoint_Layer = "pts";
            am.BasicPoint_GroupNoField = "ID";
            am.Dir1 = Dir;
            am.FileName1 = strName;
            return am;
        }

        [Fact]
        public void VoronoiAssignsEachSegmentToTheNearerGenerator()
        {
            AddNetwork(m_aryStreet);
            // The points snap to (0,0) and (210,0) on the street.
            AddPoints("pts", new double[] { 0, 5 }, new double[] { 210, -5 });
            amVoronoi am = new amVoronoi(m_application);
            SetNetwork(am);
            am.BasicPoint_Layer = "pts";
            am.BasicPoint_GroupNoField = "ID";
            am.Dir1 = am.Dir2 = Dir;
            am.FileName1 = "vor";
            am.FileName2 = "vorpt";
            am.Output_Node = am.Output_AccessPoint = am.Output_BoundaryPoint = true;
            bool blnOK;
            // The run raises message 109 once, answered OK.
            Assert.Equal(new[] { Message(109) }, Answering(am.Excecute, out blnOK, "OK"));
            Assert.True(blnOK);
            Assert.Equal(new[] { "net", "pts", "vor", "vorpt" }, LayerNames());
            // generators at x = 0 and x = 210: the street splits at 105, the side link (80 m from x = 100) belongs to 1
            foreach (var row in Read("vor"))
            {
                // The side link is the only one off y = 0; for street pieces FromX + ToX < 210
                // means a midpoint left of 105, nearer generator 1.
                bool blnSide = D(row["FromY"]) + D(row["ToY"]) > 0;
                Assert.Equal(blnSide || D(row["FromX"]) + D(row["ToX"]) < 210 ? 1 : 2, Convert.ToInt32(row["AcsPntID"]));
            }
            // Generator 2 holds 95 m of the middle link (105 to 200) plus the whole last link:
            // 195.
            Assert.Equal(195.0, Read("vor").Where(r => Convert.ToInt32(r["AcsPntID"]) == 2).Sum(r => D(r["Length"])), 6);
            // A point of PntType 3 stands at the split x = 105.
            Assert.Contains(Read("vorpt"), r => Convert.ToInt32(r["PntType"]) == 3 && D(r["X"]) == 105);
            // a second run onto the layer now in the map is refused
            Assert.Equal(new[] { Message(246) }, Answering(am.Excecute, out blnOK, "OK"));
            Assert.False(blnOK);
        }

        [Fact]
        public void B2BWritesTheDistanceBetweenThePoints()
        {
            AddNetwork(m_aryStreet);
            AddPoints("pts", new double[] { 0, 5 }, new double[] { 210, -5 }, new double[] { 100, 50 });
            bool blnOK;
            Answering(B2B("b2b").Excecute, out blnOK, "OK");
            Assert.True(blnOK);
            List<string[]> lst = Csv("b2b.csv");
            // A header and six rows, matching the 3 × 2 ordered pairs of distinct points.
            Assert.Equal(7, lst.Count);
            // Columns 1 and 3 hold the point IDs; from x = 0 to x = 210 is 210.
            Assert.Equal("210", lst.Single(r => r[1] == "1" && r[3] == "2")[4]);
            // Point 3 at (100,50) goes 50 down the side link, then 110 along the street: 160.
            Assert.Equal("160", lst.Single(r => r[1] == "3" && r[3] == "2")[4]);
            // from the dialog, with the integer LogLen as the logical length: every distance doubles
            using (frmB2BDistance frm = new frmB2BDistance(new amB2BDistance(m_application)))
            {
                frm.Show();
                ((ComboBox)frm.Controls.Find("cboNetwork_LogicalLenFld", true).Single()).SelectedItem = "LogLen";
                ((TextBox)frm.Controls.Find("txtOutputPath1", true).Single()).Text = Dir + "b2blen.csv";
                // PerformClick returns nothing, so the lambda reports true; only the written file
                // is checked.
                Answering(() => { ((Button)frm.Controls.Find("btnExecute", true).Single()).PerformClick(); return true; }, out blnOK, "OK");
            }
            // 420 is twice the 210 between the first two points, since LogLen is twice each drawn
            // length.
            Assert.Equal("420", Csv("b2blen.csv").Single(r => r[1] == "0" && r[3] == "1")[4]);
        }

        [Fact]
        public void B2NBWritesTheDistanceFromEachPointToEachTarget()
        {
            AddNetwork(m_aryStreet);
            AddPoints("pts", new double[] { 0, 5 }, new double[] { 210, -5 });
            // Targets snap to (100,70) on the side link and (290,0) on the street.
            AddPoints("tgt", new double[] { 100, 70 }, new double[] { 290, 3 });
            amB2NBDistance am = new amB2NBDistance(m_application);
            SetNetwork(am);
            am.BasicPoint_Layer = "pts";
            am.BasicPoint_GroupNoField = "ID";
            am.NonBasicPoint_Layer = "tgt";
            am.NonBasicPoint_GroupNoField = "ID";
            am.Dir1 = Dir;
            am.FileName1 = "b2nb";
            bool blnOK;
            Answering(am.Excecute, out blnOK, "OK");
            Assert.True(blnOK);
            // Rows run per point, then per target: from (0,0), 100 + 70 = 170 and 290; from
            // (210,0), 110 + 70 = 180 and 80.
            Assert.Equal(new[] { "170", "290", "180", "80" }, Csv("b2nb.csv").Skip(1).Select(r => r[4]));
        }

        [Fact]
        public void TopologyWritesSegmentsNodesAndLinks()
        {
            AddNetwork(m_aryStreet);
            amTopology am = new amTopology(m_application);
            SetNetwork(am);
            am.Dir1 = am.Dir2 = am.Dir3 = Dir;
            am.FileName1 = "sgt";
            am.FileName2 = "pt";
            am.FileName3 = "link";
            bool blnOK;
            Answering(am.Excecute, out blnOK, "OK");
            Assert.True(blnOK);
            // Column 9 lists the four link lengths in the order the links were added.
            Assert.Equal(new[] { "100", "100", "100", "80" }, Csv("sgt.csv").Skip(1).Select(r => r[9]));
            // The junction at (100,0) has 3 in column 5, and link.csv has three rows starting with
            // its node number, one per link meeting there.
            string[] aryJunction = Csv("pt.csv").Single(r => r[1] == "100" && r[2] == "0");
            Assert.Equal("3", aryJunction[5]);
            Assert.Equal(3, Csv("link.csv").Count(r => r[0] == aryJunction[0]));
        }

        [Fact]
        public void NetworkCheckGoesOnWritesTheWarningLayerOrStops()
        {
            // Two links 200 apart form two disconnected parts, so the network check asks before
            // any analysis runs.
            double[][] aryApart = { new double[] { 0, 0, 100, 0 }, new double[] { 300, 0, 400, 0 } };
            AddNetwork(aryApart);
            AddPoints("pts", new double[] { 10, 0 }, new double[] { 90, 0 });
            bool blnOK;
            // Cancel: nothing is written
            Assert.Single(Answering(B2B("c").Excecute, out blnOK, "Cancel"));
            Assert.False(blnOK);
            Assert.False(System.IO.File.Exists(Dir + "c.csv"));
            // No: the WARNING layer, coloured by connected part
            Answering(B2B("n").Excecute, out blnOK, "No", "OK");
            Assert.False(blnOK);
            Assert.Equal("WARNING", LayerNames().Last());
            // The warning layer's AcsPntID values number the two connected parts.
            Assert.Equal(new[] { 1, 2 }, Read("WARNING").Select(r => Convert.ToInt32(r["AcsPntID"])).OrderBy(i => i));
            // Yes: the analysis goes on
            Answering(B2B("y").Excecute, out blnOK, "Yes", "OK");
            Assert.True(blnOK);
            // The first data row holds the 80 between the two points on the first link.
            Assert.Equal("80", Csv("y.csv")[1][4]);
        }

        [Fact]
        public void SettingsAreSavedAndTheNextDialogOutputsToTheSavedFolder()
        {
            const string strKey = @"HKEY_CURRENT_USER\SOFTWARE\LORDATOR\Setting";
            // The earlier values are kept, null where absent, so finally can put them back.
            object objPath = Registry.GetValue(strKey, "DefaultPath", null), objTolerance = Registry.GetValue(strKey, "VertexTolerance", null);
            try
            {
                using (frmSetting frm = new frmSetting())
                {
                    frm.Show();
                    // Fills both text boxes, presses OK and returns the texts of any message boxes
                    // raised.
                    Func<string, string, List<string>> fSave = (strPath, strTolerance) =>
                    {
                        ((TextBox)frm.Controls.Find("txtDefaultPath", true).Single()).Text = strPath;
                        ((TextBox)frm.Controls.Find("txtVertexTolerance", true).Single()).Text = strTolerance;
                        bool blnOK;
                        return Answering(() => { ((Button)frm.Controls.Find("btnOK", true).Single()).PerformClick(); return true; }, out blnOK, "OK");
                    };
                    // A folder that does not exist is refused with message 120; a tolerance that
                    // is not a number with 122; valid input raises none.
                    Assert.Equal(new[] { Message(120) }, fSave(Dir + "missing", "0.5"));
                    Assert.Equal(new[] { Message(122) }, fSave(m_strDir, "half"));
                    Assert.Empty(fSave(m_strDir, "0.5"));
                }
                TSControlRegister.PSControlRegister pReg = new TSControlRegister.PSControlRegister();
                pReg.OpenSubKey();
                Assert.Equal(m_strDir, pReg.GetDefaultKey());
                Assert.Equal(0.5, pReg.GetVertexTolerance());
                pReg.CloseSubKey();
                // A new B2B dialog starts its output path in the saved folder.
                using (frmB2BDistance frm = new frmB2BDistance(new amB2BDistance(m_application)))
                    Assert.StartsWith(Dir, ((TextBox)frm.Controls.Find("txtOutputPath1", true).Single()).Text);
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\LORDATOR\Setting"))
                {
                    // A value absent before the test is deleted rather than left behind.
                    if (objPath == null) key.DeleteValue("DefaultPath", false); else key.SetValue("DefaultPath", objPath);
                    if (objTolerance == null) key.DeleteValue("VertexTolerance", false); else key.SetValue("VertexTolerance", objTolerance);
                }
            }
        }

        [Fact]
        public void EveryMenuItemNamesACommandThatIsEnabled()
        {
            // the add-in's classes by the ProgID they carry, as the host resolves the items of its command bars
            Dictionary<string, Type> dicProgId = typeof(cmdSetting).Assembly.GetTypes().Where(t => t.GetCustomAttribute<ProgIdAttribute>() != null)
                .ToDictionary(t => t.GetCustomAttribute<ProgIdAttribute>().Value);
            // Each bar is either a toolbar or a menu; item count and ProgIDs are read through
            // whichever base class applies.
            foreach (object bar in new object[] { new LORDATORToolbar10(), new mnuMain10(), new mnuClustering10() })
            {
                BaseToolbar toolbar = bar as BaseToolbar;
                for (int i = 0; i < (toolbar != null ? toolbar.ItemCount : ((BaseMenu)bar).ItemCount); i++)
                {
                    string strProgId;
                    bool blnBeginGroup;
                    if (toolbar != null) toolbar.GetItemInfo(i, out strProgId, out blnBeginGroup); else ((BaseMenu)bar).GetItemInfo(i, out strProgId, out blnBeginGroup);
                    Type type;
                    // Every listed ProgID must belong to a class in the add-in's assembly.
                    Assert.True(dicProgId.TryGetValue(strProgId, out type), strProgId);
                    BaseCommand cmd = Activator.CreateInstance(type) as BaseCommand;
                    if (cmd == null) continue;     // the toolbar's menu, whose items come next
                    // Commands are created against the test's host application before Enabled is
                    // read.
                    cmd.OnCreate(m_application);
                    Assert.True(cmd.Enabled, strProgId);
                }
            }
        }

        [Fact]
        public void LicenceRegistrationRefusesEveryKey()
        {
            using (frmLicenseReg frm = new frmLicenseReg())
            {
                frm.Show();
                TextBox txtPCID = (TextBox)frm.Controls.Find("txtPCID", true).Single();
                // The PC ID shows as five hyphen-separated groups of four hex digits.
                Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4}){4}$", txtPCID.Text);
                TextBox txtKey = (TextBox)frm.Controls.Find("txtLicenseKey", true).Single();
                Label lblMessage = (Label)frm.Controls.Find("lblMessage", true).Single();
                Button btnRegster = (Button)frm.Controls.Find("btnRegster", true).Single();
                foreach (string strKey in new[] { "1234-5678", "ABCD-EFGH-IJKL-MNOP-QRST" })
                {
                    // Clearing the label first means each assert sees the message from its own
                    // click.
                    lblMessage.Text = "";
                    txtKey.Text = strKey;
                    btnRegster.PerformClick();
                    Assert.Equal("Invalide key", lblMessage.Text);
                }
            }
            Assert.Equal("", new SNAPLib.SNAPLib().GetLicenseKey());
        }
    }
}
