using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NetTopologySuite.Features;
using SNAP_ArcMap;
using Xunit;

namespace SNAP.Tests
{
    /// <summary>
    /// The Delaunay, clustering, random point and polygon jobs through their analysis classes as the commands create them,
    /// and the random point count the dialog refuses.
    /// </summary>
    public class AnalysisJobTests : JobHost
    {
        // A path along x from 0 to 300 in three 100 m links
        private static readonly double[][] m_aryPath = {
            new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 200, 0 }, new double[] { 200, 0, 300, 0 } };

        [Fact]
        public void DelaunayJoinsTheGeneratorsWhoseCellsTouch()
        {
            AddNetwork(m_aryPath);
            AddPoints("pts", new double[] { 0, 5 }, new double[] { 150, -5 }, new double[] { 300, 5 });
            amDelaunay am = new amDelaunay(m_application);
            SetNetwork(am);
            am.BasicPoint_Layer = "pts";
            am.BasicPoint_GroupNoField = "ID";
            am.Dir1 = am.Dir2 = Dir;
            am.FileName1 = "del";
            am.FileName2 = "delpt";
            am.Output_Node = am.Output_AccessPoint = true;
            bool blnOK;
            Assert.Equal(new[] { Message(109) }, Answering(am.Excecute, out blnOK, "OK"));
            Assert.True(blnOK);
            Assert.Equal(new[] { "net", "pts", "del", "delpt" }, LayerNames());
            List<IAttributesTable> lstRow = Read("del");
            // Only neighbouring generators are joined: the cell of point 2 at x = 150 lies between
            // those of 1 and 3, so there is no "1-3".
            Assert.Equal(new[] { "1-2", "2-3" }, lstRow.Select(r => (string)r["Delaunay"]).Distinct().OrderBy(s => s));
            // each join runs along the path between its two generators
            Assert.Equal(150.0, lstRow.Where(r => (string)r["Delaunay"] == "1-2").Sum(r => D(r["Length"])), 6);
            Assert.Equal(150.0, lstRow.Where(r => (string)r["Delaunay"] == "2-3").Sum(r => D(r["Length"])), 6);
        }

        [Fact]
        public void ClumpingMergesTheNearestClustersFirst()
        {
            // a U: up the left leg, across, down the right leg (220 m); points at 0, 10, 25 m along it and at its far end
            AddNetwork(new[] { new double[] { 0, 0, 0, 100 }, new double[] { 0, 100, 20, 100 }, new double[] { 20, 100, 20, 0 } });
            AddPoints("pts", new double[] { 0, 0 }, new double[] { 0, 10 }, new double[] { 0, 25 }, new double[] { 20, 0 });
            amClumping am = new amClumping(m_application);
            SetNetwork(am);
            am.BasicPoint_Layer = "pts";
            am.BasicPoint_GroupNoField = "ID";
            am.Dir1 = Dir;
            am.FileName1 = "clump";
            bool blnOK;
            Assert.Equal(new[] { Message(72) }, Answering(am.Excecute, out blnOK, "OK"));
            Assert.True(blnOK);
            // {1,2} joins 3 at 15 m (its nearest member, not 25 m); 4 is 20 m away in the plane but 195 m by the network;
            // each new cluster is numbered 4 + step
            List<string[]> lstRow = Csv("clump.csv").Skip(1).ToList();
            // Step 1 merges 1 and 2 into 5, step 2 merges 5 and 3 into 6, and step 3 merges 6 and
            // 4 into 7.
            Assert.Equal(new[] { "1,1,2,2,5", "2,5,3,3,6", "3,6,4,4,7" }, lstRow.Select(r => string.Join(",", r[0], r[1], r[2], r[4], r[5])));
            // The merge distances, rounded to absorb floating error: 10 between points 1 and 2, 15
            // from point 2 to point 3, and 220 − 25 = 195 from point 3 to the far end.
            Assert.Equal(new[] { 10.0, 15.0, 195.0 }, lstRow.Select(r => Math.Round(D(r[3]), 9)));
        }

        [Fact]
        public void RandomPointsLieOnTheNetwork()
        {
            double[][] aryLink = { new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 100, 80 } };
            AddNetwork(aryLink);
            amRandomPoint am = new amRandomPoint(m_application);
            SetNetwork(am);
            am.RandomPointCount = 25;
            am.Dir1 = Dir;
            am.FileName1 = "rp";
            bool blnOK;
            // the engine's records read alike where decimals are written with a comma
            Assert.Equal(new[] { Message(109) }, Answering(InCommaCulture(am.Excecute), out blnOK, "OK"));
            Assert.True(blnOK);
            // The new layer is added after the network.
            Assert.Equal("rp", LayerNames().Last());
            List<IAttributesTable> lstRow = Read("rp");
            // PntID numbers the points 1 to 25 in the order they are written.
            Assert.Equal(Enumerable.Range(1, 25).Select(i => i.ToString()), lstRow.Select(r => (string)r["PntID"]));
            foreach (IAttributesTable row in lstRow)
            {
                double dblX = D(row["X"]), dblY = D(row["Y"]);
                // The bottom link runs along y = 0 up to x = 100 and the side link along x = 100
                // up to y = 80; 1e-9 allows for rounding.
                bool blnOnBottom = Math.Abs(dblY) < 1e-9 && dblX >= 0 && dblX <= 100;
                bool blnOnSide = Math.Abs(dblX - 100) < 1e-9 && dblY >= 0 && dblY <= 80;
                Assert.True(blnOnBottom || blnOnSide, dblX + " " + dblY);
            }
        }

        [Fact]
        public void PolygonWritesTheFacesOfAGrid()
        {
            // two 100 m squares side by side, sharing the link at x = 100, and a dead end out of the right one
            AddNetwork(new[] {
                new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 200, 0 }, new double[] { 0, 100, 100, 100 }, new double[] { 100, 100, 200, 100 },
                new double[] { 0, 0, 0, 100 }, new double[] { 100, 0, 100, 100 }, new double[] { 200, 0, 200, 100 }, new double[] { 200, 100, 300, 200 } });
            amPolygon am = new amPolygon(m_application);
            SetNetwork(am);
            am.Dir1 = Dir;
            am.FileName1 = "poly";
            bool blnOK;
            // This job shows no message at all.
            Assert.Empty(Answering(am.Excecute, out blnOK, "OK"));
            Assert.True(blnOK);
            Assert.Equal("poly", LayerNames().Last());
            // each face: one square's four links (the shared link at x = 100 in both, the dead end in neither)
            var faces = Read("poly").GroupBy(r => Convert.ToInt32(r["AcsPntID"])).OrderBy(g => g.Key).ToList();
            // Only the two closed squares become faces, numbered 1 and 2 in AcsPntID.
            Assert.Equal(new[] { 1, 2 }, faces.Select(g => g.Key));
            Assert.Equal(new[] { 4, 4 }, faces.Select(g => g.Count()));
            // The x range of each face's links tells the two squares apart: 0–100 and 100–200.
            Assert.Equal(new[] { "0-100", "100-200" }, faces.Select(g => g.SelectMany(r => new[] { D(r["FromX"]), D(r["ToX"]) }))
                .Select(x => x.Min() + "-" + x.Max()).OrderBy(t => t));
        }

        [Fact]
        public void RandomPointCountMustBeAPositiveWholeNumber()
        {
            AddNetwork(m_aryPath);
            using (frmRandomPoint frm = new frmRandomPoint(new amRandomPoint(m_application)))
            {
                // The form is shown first because Button.PerformClick does nothing while the
                // button cannot be selected, and a hidden button cannot be.
                frm.Show();
                TextBox txtCount = (TextBox)frm.Controls.Find("txtRandomPointCount", true).Single();
                Button btnExecute = (Button)frm.Controls.Find("btnExecute", true).Single();
                // A fraction and zero each give their own message and start no run.
                foreach (var item in new[] { Tuple.Create("2.5", 124), Tuple.Create("0", 125) })
                {
                    txtCount.Text = item.Item1;
                    bool blnOK;
                    Assert.Equal(new[] { Message(item.Item2) }, Answering(() => { btnExecute.PerformClick(); return true; }, out blnOK, "OK"));
                }
            }
            // Neither refused entry adds a layer.
            Assert.Equal(new[] { "net" }, LayerNames());
        }
    }
}
