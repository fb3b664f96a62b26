using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;
using static SNAP.Tests.EngineNetwork;

namespace SNAP.Tests
{
    /// <summary>
    /// The engine's Delaunay diagram, clustering, random points and polygons on small networks built here.
    /// </summary>
    public class AnalysisTests
    {
        [Fact]
        public void DelaunayJoinsOnlyNeighbouringCellsAlongTheirShortestPath()
        {
            // a path of three links; generators 1, 2, 3 in turn along it
            using (SNAPLib.SNAPLib lib = Network(new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 200, 0 }, new double[] { 200, 0, 300, 0 }))
            {
                lib.AddBasePoint(1, 50, 5, 0, 0);
                lib.AddBasePoint(2, 150, 5, 0, 0);
                lib.AddBasePoint(3, 250, 5, 0, 0);
                Assert.True(lib.CalcDelaunay(0));     // the Voronoi diagram is made when it is missing
                List<string[]> lst = Records(lib.MoveFirstDelaunay, lib.EOLDelaunay, lib.GetRecordDelaunay, lib.MoveNextDelaunay);
                Assert.Equal(new[] { "1-2", "2-3" }, lst.Select(r => r[16]).Distinct());
                Assert.All(lst, r => Assert.Equal("1", r[17]));
                // the records of 1-2 are the path from x = 50 to x = 150
                List<string[]> lstOneTwo = lst.Where(r => r[16] == "1-2").ToList();
                Assert.Equal(100.0, lstOneTwo.Sum(r => D(r[10])), 6);
                Assert.Equal(new[] { 50.0, 150.0 }, new[] { lstOneTwo.Min(r => D(r[1])), lstOneTwo.Max(r => D(r[4])) });
            }
        }

        [Fact]
        public void ClusteringMergesTheNearestClustersBySingleLinkageOnTheNetwork()
        {
            // a U: up the left leg, across, down the right leg (220 m); points at 0, 10, 25 m along it and at its far end
            using (SNAPLib.SNAPLib lib = Network(new double[] { 0, 0, 0, 100 }, new double[] { 0, 100, 20, 100 }, new double[] { 20, 100, 20, 0 }))
            {
                lib.AddBasePoint(11, 0, 0, 0, 0);
                lib.AddBasePoint(12, 0, 10, 0, 0);
                lib.AddBasePoint(13, 0, 25, 0, 0);
                lib.AddBasePoint(14, 20, 0, 0, 0);
                Assert.True(lib.Devide());
                Assert.True(lib.CalcShortestPath(0, -1));
                Assert.True(lib.CalcCluster());
                string strPath = Path.Combine(Path.GetTempPath(), "snap_cluster_" + Guid.NewGuid().ToString("N") + ".csv");
                Assert.True(lib.OutputCluster(strPath));
                string[] aryLine = File.ReadAllLines(strPath);
                File.Delete(strPath);
                // {11,12} joins 13 at 15 m (its nearest member, not 25 m); 14 is 20 m away in the plane but 195 m by the network
                Assert.Equal(new[] {
                    "Step,Cluster1,Cluster2,Distance,Size,NewCluster",
                    "1,11,12,10,2,15", "2,15,13,15,3,16", "3,16,14,195,4,17" }, aryLine);
            }
        }

        [Fact]
        public void RandomPointsLieOnTheNetworkInProportionToLength()
        {
            // a 300 m and a 100 m link
            using (SNAPLib.SNAPLib lib = Network(new double[] { 0, 0, 300, 0 }, new double[] { 300, 0, 300, 100 }))
            {
                Assert.False(lib.GenerateRandomPoints(0));
                Assert.True(lib.GenerateRandomPoints(4000));
                List<string[]> lst = Records(lib.MoveFirstRP, lib.EOLRP, lib.GetRecordRP, lib.MoveNextRP);
                Assert.Equal(Enumerable.Range(1, 4000).Select(i => i.ToString()), lst.Select(r => r[0]));
                Assert.All(lst, r => Assert.True(D(r[2]) == 0 && D(r[1]) >= 0 && D(r[1]) <= 300 || D(r[1]) == 300 && D(r[2]) >= 0 && D(r[2]) <= 100));
                // three quarters on the long link (the standard deviation of the share is under 0.007)
                Assert.InRange(lst.Count(r => D(r[2]) == 0 && D(r[1]) < 300) / 4000.0, 0.72, 0.78);
            }
        }

        [Fact]
        public void PolygonsAreTheBoundedFacesOfTheNetwork()
        {
            // a grid of 2×2 blocks of 100 m with a dead end sticking out of it
            List<double[]> lstSegment = new List<double[]> { new double[] { 200, 200, 300, 300 } };
            for (int i = 0; i <= 2; i++)
                for (int j = 0; j < 2; j++)
                {
                    lstSegment.Add(new double[] { j * 100, i * 100, (j + 1) * 100, i * 100 });
                    lstSegment.Add(new double[] { i * 100, j * 100, i * 100, (j + 1) * 100 });
                }
            using (SNAPLib.SNAPLib lib = Network(lstSegment.ToArray()))
            {
                Assert.True(lib.DetectPolygon());
                List<string[]> lst = Records(lib.MoveFirstSegment, lib.EOLSegment, lib.GetRecordSegment, lib.MoveNextSegment);
                List<IGrouping<string, string[]>> lstFace = lst.GroupBy(r => r[11]).ToList();
                Assert.Equal(new[] { "1", "2", "3", "4" }, lstFace.Select(g => g.Key).OrderBy(s => s));
                // each face is one block: four edges spanning 100 m each way
                foreach (IGrouping<string, string[]> g in lstFace)
                {
                    Assert.Equal(4, g.Count());
                    Assert.Equal(100.0, g.Max(r => Math.Max(D(r[1]), D(r[4]))) - g.Min(r => Math.Min(D(r[1]), D(r[4]))), 6);
                    Assert.Equal(100.0, g.Max(r => Math.Max(D(r[2]), D(r[5]))) - g.Min(r => Math.Min(D(r[2]), D(r[5]))), 6);
                }
            }
        }
    }
}
