/*
 * Runs each point-pattern job, built as its command builds it with one distance method, on a
 * three-link street, then reads back the observed and expected CSV files and the R script it
 * writes, and checks that the three dialogs refuse bad inputs. Each test adds its point layers to
 * the network the constructor built. Run then sets the job's inputs through its interfaces and by
 * reflection and executes it while answering its messages. Values and AssertExpectedAndGraphics
 * then read the files from the host's directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SNAP_ArcMap;
using Xunit;

namespace SNAP.Tests
{
    /// <summary>
    /// The nearest-neighbour distance and K-function jobs through their analysis classes as the commands create them,
    /// on a street along x from 0 to 300 (three 100 m links drawn eastwards, L = 300), and the checks of their dialogs.
    /// </summary>
    public class PointPatternJobTests : JobHost
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts on this street; the
        /// links run eastwards, which the one-way test relies on.
        /// </summary>
        public PointPatternJobTests()
        {
            AddNetwork(new[] { new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 200, 0 }, new double[] { 200, 0, 300, 0 } });
        }

        /// <summary>Sets what the dialog sets (simulation count 9, upper/lower 10 %), runs the job and answers its messages</summary>
        private void Run(INonBasicPoint am, double dblInterval, string strNonBasic)
        {
            am.NonBasicPoint_Layer = strNonBasic;
            am.NonBasicPoint_GroupNoField = "ID";
            // Sets the non-basic layer first, then sets everything else through the basic-point
            // overload, so the two-layer jobs share one path.
            Run(am, dblInterval);
        }

        private void Run(IBasicPoint am, double dblInterval)
        {
            SetNetwork(am);
            am.BasicPoint_Layer = "pts";
            am.BasicPoint_GroupNoField = "ID";
            // Both output files go to the same directory, so the names obs and exp below become
            // obs.csv and exp.csv there.
            am.Dir1 = am.Dir2 = Dir;
            am.FileName1 = "obs";
            am.FileName2 = "exp";
            // the members the three dialogs' interfaces share without a common interface
            foreach (var kv in new Dictionary<string, object> { { "SimulationCount", 9 }, { "Interval", dblInterval }, { "UpperLower", 10.0 }, { "Dir3", Dir }, { "FileName3", "graph" } })
                am.GetType().GetProperty(kv.Key).SetValue(am, kv.Value);
            bool blnOK;
            // The job must raise exactly one message, MSG_80, which is answered with OK, and
            // Excecute must report success through blnOK.
            Assert.Equal(new[] { SNAP_ArcMap.Properties.Resources.MSG_80 }, Answering(am.Excecute, out blnOK, "OK"));
            Assert.True(blnOK);
        }

        /// <summary>The values of column strColumn, one per distance t = interval, 2·interval, … (of the rows starting with strKey)</summary>
        private double[] Values(string strFile, string strColumn, string strKey = "")
        {
            // The header row locates the column; the rows after it are filtered by the start of
            // the comma-joined row.
            List<string[]> lst = Csv(strFile);
            int intCol = Array.IndexOf(lst[0], strColumn);
            // A key such as "0,1," keeps only rows whose BaseFID is 0 and BaseID is 1, and the
            // trailing comma stops it matching "0,10". The default "" keeps every row.
            return lst.Skip(1).Where(r => string.Join(",", r).StartsWith(strKey)).Select(r => D(r[intCol])).ToArray();
        }

        /// <summary>The expected values' file has its columns and rows; the R script (if any) reads both files</summary>
        private void AssertExpectedAndGraphics(int intRows, bool blnGraphics = true)
        {
            List<string[]> lst = Csv("exp.csv");
            // Only the last four header columns are compared, so the local jobs' leading key
            // columns still pass.
            Assert.Equal("Distance,Expected,Lower,Upper", string.Join(",", lst[0].Skip(lst[0].Length - 4)));
            Assert.Equal(intRows, lst.Count - 1);
            Assert.Equal(blnGraphics, File.Exists(Path.Combine(m_strDir, "graph.R")));
            if (!blnGraphics) return;
            string strR = File.ReadAllText(Path.Combine(m_strDir, "graph.R"));
            Assert.Contains("obs.csv\")", strR);
            Assert.Contains("exp.csv\")", strR);
        }

        [Fact]
        public void NndGivesTheShareOfPointsWithTheirNearestNeighbourWithinT()
        {
            // nearest-neighbour distances 30, 30, 70, 200
            AddPoints("pts", new double[] { 0, 5 }, new double[] { 30, -5 }, new double[] { 100, 5 }, new double[] { 300, 0 });
            // With an interval of 50 the shares are 2/4 within 50 m (30, 30), 3/4 within 100 and
            // 150 m, and 4/4 at 200 m.
            Run(new amNND_KFunc(m_application, DistanceMethodTypeForOneLyr.NND), 50);
            Assert.Equal(new[] { 50, 100, 150, 200.0 }, Values("obs.csv", "Distance"));
            Assert.Equal(new[] { 0.5, 0.75, 0.75, 1 }, Values("obs.csv", "Observed"));
            AssertExpectedAndGraphics(4);
        }

        [Fact]
        public void KFunctionCountsOnlyThePairsTheOneWayStreetLetsReach()
        {
            // outward along links one-way eastwards: of the ordered pairs only 0→30 (30), 30→100 (70) and 0→100 (100) remain
            AddPoints("pts", new double[] { 0, 0 }, new double[] { 30, 0 }, new double[] { 100, 0 });
            amNND_KFunc am = new amNND_KFunc(m_application, DistanceMethodTypeForOneLyr.KFunction);
            // Direction 1 keeps only the pairs reachable along the links' drawn direction, leaving
            // three of the six ordered pairs.
            am.Direction = 1;
            Run(am, 10);
            // K(t) = L · pairs / (n(n−1)) = 300 · pairs / 6
            double[] aryK = Values("obs.csv", "Observed");
            // An interval of 10 gives ten rows, t = 10 to 100, so index i holds t = 10(i + 1).
            Assert.Equal(10, aryK.Length);
            // t = 20 has no pair (0), t = 30 and 60 have one (50), t = 70 has two (100), t = 100
            // has three (150).
            Assert.Equal(new[] { 0, 50, 50, 100, 150.0 }, new[] { aryK[1], aryK[2], aryK[5], aryK[6], aryK[9] });
            AssertExpectedAndGraphics(10);
        }

        [Fact]
        public void CrossNndMeasuresEachBasicPointToItsNearestNonBasicPoint()
        {
            // basic points at 10, 50, 290; non-basic at 0, 200: nearest distances 10, 50, 90
            // (for this job the analysis class makes the basic layer the engine's non-base points)
            AddPoints("pts", new double[] { 10, 0 }, new double[] { 50, 0 }, new double[] { 290, 0 });
            AddPoints("tgt", new double[] { 0, 0 }, new double[] { 200, 0 });
            // With an interval of 20: t = 20 and 40 cover only the distance 10 (1/3), t = 60 and
            // 80 add 50 (2/3), t = 100 adds 90 (3/3).
            Run(new amCNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.CNND), 20, "tgt");
            Assert.Equal(new[] { 1, 1, 2, 2, 3 }.Select(i => i / 3.0), Values("obs.csv", "Observed"));
            AssertExpectedAndGraphics(5);
        }

        [Fact]
        public void CrossKFunctionCountsBasicToNonBasicPairs()
        {
            // basic at 0, 300; non-basic at 30, 100: pair distances 30, 100, 200, 270; K(t) = 300 · pairs / (2 · 2)
            AddPoints("pts", new double[] { 0, 0 }, new double[] { 300, 0 });
            AddPoints("tgt", new double[] { 30, 0 }, new double[] { 100, 0 });
            Run(new amCNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.CrossKFunction), 50, "tgt");
            // Pairs within t = 50, 100 … 300 are 1, 2, 2, 3, 3, 4, each times 300/4 = 75.
            Assert.Equal(new[] { 75, 150, 150, 225, 225, 300.0 }, Values("obs.csv", "Observed"));
            AssertExpectedAndGraphics(6);
        }

        [Fact]
        public void VoronoiCrossKFunctionCountsNonBasicPointsNearTheirCellsGenerator()
        {
            // cells [0, 150] and [150, 300]; non-basic 30, 100 in the first (30, 100 m away), 280 in the second (20 m)
            AddPoints("pts", new double[] { 0, 0 }, new double[] { 300, 0 });
            AddPoints("tgt", new double[] { 30, 0 }, new double[] { 100, 0 }, new double[] { 280, 0 });
            Run(new amCNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.VCrossKFunction), 50, "tgt");
            // 300 · count / (2 · 3)
            Assert.Equal(new[] { 100, 150.0 }, Values("obs.csv", "Observed"));
            AssertExpectedAndGraphics(2);
        }

        [Fact]
        public void LocalCrossNndGivesEachCellsShareWithinT()
        {
            // cell of 0: non-basic 30, 100 (share 1/2 within 50 m); cell of 300: 280 (20 m)
            AddPoints("pts", new double[] { 0, 0 }, new double[] { 300, 0 });
            AddPoints("tgt", new double[] { 30, 0 }, new double[] { 100, 0 }, new double[] { 280, 0 });
            Run(new amLocal_CNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.LocalCNND), 50, "tgt");
            Assert.Equal("BaseFID,BaseID,Distance,Observed", string.Join(",", Csv("obs.csv")[0]));
            // In the cell of the base at 0, one of the two points lies within 50 m (0.5) and both
            // lie within 100 m (1).
            Assert.Equal(new[] { 0.5, 1 }, Values("obs.csv", "Observed", "0,1,"));
            Assert.Equal(new[] { 1, 1.0 }, Values("obs.csv", "Observed", "1,2,"));
            // Two bases times two distances give four rows, and this job writes no R script.
            AssertExpectedAndGraphics(4, false);
        }

        [Fact]
        public void LocalCrossKFunctionWritesEachBasePointsValuesAndItsGraphics()
        {
            // from 0: 30, 100, 280; from 300: 20, 200, 270; K(t) = 300 · count / 3
            AddPoints("pts", new double[] { 0, 0 }, new double[] { 300, 0 });
            AddPoints("tgt", new double[] { 30, 0 }, new double[] { 100, 0 }, new double[] { 280, 0 });
            Run(new amLocal_CNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.LocalCrossKFunction), 50, "tgt");
            // From 0, the counts within 50 … 300 m are 1, 2, 2, 2, 2, 3, each times 100; from 300
            // they are 1, 1, 1, 2, 2, 3.
            Assert.Equal(new[] { 100, 200, 200, 200, 200, 300.0 }, Values("obs.csv", "Observed", "0,1,"));
            Assert.Equal(new[] { 100, 100, 100, 200, 200, 300.0 }, Values("obs.csv", "Observed", "1,2,"));
            // Two base points times six distances give twelve rows.
            AssertExpectedAndGraphics(12);
        }

        [Fact]
        public void DialogsRefuseAnUpperLowerOutOfRangeAndABadSimulationCount()
        {
            AddPoints("pts", new double[] { 0, 0 }, new double[] { 300, 0 });
            // Each entry pairs a factory for a dialog with the message number it must show for an
            // upper/lower value out of range.
            var aryDialog = new[] {
                Tuple.Create<Func<Form>, int>(() => new frmNND_KFunc(new amNND_KFunc(m_application, DistanceMethodTypeForOneLyr.KFunction)), 38),
                Tuple.Create<Func<Form>, int>(() => new frmCNND_CrossKFunc(new amCNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.CrossKFunction)), 13),
                Tuple.Create<Func<Form>, int>(() => new frmLocal_CNND_CrossKFunc(new amLocal_CNND_CrossKFunc(m_application, DistanceMethodTypeForTwoLyr.LocalCrossKFunction)), 13) };
            foreach (var dialog in aryDialog)
                using (Form frm = dialog.Item1())
                {
                    // The form is shown so that the button's click runs; Find searches nested
                    // controls, and Single fails unless exactly one control matches.
                    frm.Show();
                    Func<string, TextBox> fText = s => (TextBox)frm.Controls.Find(s, true).Single();
                    Func<string, string, string> fMessage = (strSimulation, strUpperLower) =>
                    {
                        fText("txtSimulationCount").Text = strSimulation;
                        fText("txtUpperLower").Text = strUpperLower;
                        bool blnOK;
                        // Clicking execute must raise exactly one message, which is answered with
                        // OK.
                        return Answering(() => { ((Button)frm.Controls.Find("btnExecute", true).Single()).PerformClick(); return true; }, out blnOK, "OK").Single();
                    };
                    // Both 150 and 0 lie outside the accepted upper/lower range, so either gives
                    // the dialog's own message.
                    Assert.Equal(Message(dialog.Item2), fMessage("9", "150"));
                    Assert.Equal(Message(dialog.Item2), fMessage("9", "0"));
                    // A fractional count gives message 124 and a zero count gives message 125,
                    // whatever the dialog.
                    Assert.Equal(Message(124), fMessage("2.5", "5"));
                    Assert.Equal(Message(125), fMessage("0", "5"));
                    // After refusing, the dialog stays open so the entries can be corrected.
                    Assert.True(frm.Visible);
                }
        }
    }
}
