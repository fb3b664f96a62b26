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
    /// Nearest-neighbour distance and K-function methods on a 100 m line built here.
    /// </summary>
    public class PointPatternTests : IDisposable
    {
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "snap_pp_" + Guid.NewGuid().ToString("N"));

        public PointPatternTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        /// <summary>A straight 100 m line of two links, with base points and non-base points at the given x</summary>
        private static SNAPLib.SNAPLib Line(double[] aryBase, double[] aryNonBase)
        {
            SNAPLib.SNAPLib lib = new SNAPLib.SNAPLib();
            Assert.True(lib.SetBoundary(-10, 110, -10, 10, 0, 0, 0.001));
            lib.AddSegment(1, false, 50, 0, 0, 0, 50, 0, 0);
            lib.AddSegment(1, false, 50, 50, 0, 0, 100, 0, 0);
            Assert.True(lib.CreateIndex());
            for (int i = 0; i < aryBase.Length; i++) lib.AddBasePoint(i + 1, aryBase[i], 1, 0, 0, 0, 0);
            if (aryNonBase != null)
                for (int i = 0; i < aryNonBase.Length; i++) lib.AddNonBasePoint(i + 11, aryNonBase[i], -1, 0, 0, 0, 0);
            return lib;
        }

        private string P(string strName) { return Path.Combine(m_strDir, strName); }

        /// <summary>Number of records of a list (the wrapper has no GetRecord for the NND and VCNND lists)</summary>
        private static int Count(Func<bool> fFirst, Func<bool> fEOL, Func<bool> fNext)
        {
            int n = 0;
            for (fFirst(); !fEOL(); fNext()) n++;
            return n;
        }

        private static List<string[]> Table(string strPath) { return File.ReadAllLines(strPath).Select(l => l.Split(',')).ToList(); }

        /// <summary>The value in column intCol of the row whose key columns (all before Distance) and distance match</summary>
        private static double At(List<string[]> lst, string strKey, double dblT, int intCol)
        {
            int intDist = Array.IndexOf(lst[0], "Distance");
            return D(lst.Skip(1).Single(r => string.Join(",", r.Take(intDist)) == strKey && D(r[intDist]) == dblT)[intCol]);
        }

        [Fact]
        public void NndAndKFunctionCountDistancesBetweenBasePoints()
        {
            // nearest-neighbour distances 30, 30, 70; pair distances 30, 70, 100 (each in both directions)
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 30, 100 }, null))
            {
                Assert.False(lib.ExecuteNND(0, 20, 0, 5));
                Assert.True(lib.ExecuteNND(0, 20, 10, 5));
                Assert.True(lib.OutputNNDObservedValue(P("o.csv")));
                Assert.True(lib.OutputNNDExpectedValue(P("e.csv")));
                Assert.True(lib.OutputNNDRGraphics(P("g.R")));
                Assert.False(lib.OutputKFObservedValue(P("k.csv")));
                List<string[]> lstO = Table(P("o.csv")), lstE = Table(P("e.csv"));
                Assert.Equal("Distance,Observed", string.Join(",", lstO[0]));
                Assert.Equal(new[] { 0, 0, 2 / 3.0, 2 / 3.0, 2 / 3.0, 2 / 3.0, 1 }, lstO.Skip(1).Select(r => D(r[1])));
                Assert.Equal("Distance,Expected,Lower,Upper", string.Join(",", lstE[0]));
                Assert.Equal(7, lstE.Count - 1);
                Assert.All(lstE.Skip(1), r => Assert.True(D(r[2]) <= D(r[1]) && D(r[1]) <= D(r[3])));
                string strR = File.ReadAllText(P("g.R"));
                Assert.Contains("read.csv(\"" + P("o.csv").Replace('\\', '/') + "\")", strR);
                Assert.Contains("read.csv(\"" + P("e.csv").Replace('\\', '/') + "\")", strR);

                Assert.True(lib.ExecuteKF(0, 20, 10, 5));
                Assert.True(lib.OutputKFObservedValue(P("k.csv")));
                List<string[]> lstK = Table(P("k.csv"));
                Assert.Equal(10, lstK.Count - 1);
                Assert.Equal(100 * 2 / 6.0, At(lstK, "", 30, 1), 9);     // K(t) = L * pairs / (n(n-1))
                Assert.Equal(100 * 4 / 6.0, At(lstK, "", 70, 1), 9);
                Assert.Equal(100.0, At(lstK, "", 100, 1), 9);

                Assert.True(lib.ExecuteNND());
                Assert.Equal(3, Count(lib.MoveFirstNND, lib.EOLNND, lib.MoveNextNND));
            }
        }

        [Fact]
        public void CrossMethodsMeasureFromBasePointsAndSimulateNonBasePoints()
        {
            // non-base points every 5 m; their distances to the nearer end are 0..50
            double[] aryNonBase = Enumerable.Range(1, 20).Select(i => i * 5.0).ToArray();
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 100 }, aryNonBase))
            {
                Assert.True(lib.ExecuteCNND(0, 400, 10, 10));
                Assert.True(lib.OutputCNNDObservedValue(P("o.csv")));
                Assert.True(lib.OutputCNNDExpectedValue(P("e.csv")));
                List<string[]> lstO = Table(P("o.csv")), lstE = Table(P("e.csv"));
                Assert.Equal(5, lstO.Count - 1);
                Assert.Equal(9 / 20.0, At(lstO, "", 20, 1), 9);
                // a random point lies within 20 m of an end with probability 0.4
                Assert.Equal(0.4, At(lstE, "", 20, 1), 1);
                Assert.InRange(At(lstE, "", 20, 2), 0.1, 0.39);
                Assert.InRange(At(lstE, "", 20, 3), 0.41, 0.7);
            }
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 100 }, new double[] { 30 }))
            {
                Assert.True(lib.ExecuteCKF(0, 10, 10, 5));
                Assert.True(lib.OutputCKFObservedValue(P("c.csv")));
                List<string[]> lstC = Table(P("c.csv"));
                Assert.Equal(50.0, At(lstC, "", 30, 1), 9);      // L * pairs / (bases * non-bases)
                Assert.Equal(100.0, At(lstC, "", 70, 1), 9);
                // the local form writes its three files itself, adding the missing extensions; one row per base point and distance
                Assert.True(lib.ExecuteLocalCKF(0, 10, 10, 5, P("lo"), P("le"), P("lr")));
                List<string[]> lstL = Table(P("lo.csv"));
                Assert.Equal("BaseFID,BaseID,Distance,Observed", string.Join(",", lstL[0]));
                Assert.Equal(14, lstL.Count - 1);
                Assert.Equal(new[] { 0, 100.0, 0, 100.0 }, new[] { At(lstL, "0,1", 20, 3), At(lstL, "0,1", 30, 3), At(lstL, "1,2", 60, 3), At(lstL, "1,2", 70, 3) });
                Assert.Equal("BaseFID,BaseID,Distance,Expected,Lower,Upper", File.ReadLines(P("le.csv")).First());
                Assert.Contains("le.csv", File.ReadAllText(P("lr.R")));
            }
        }

        [Fact]
        public void VoronoiMethodsKeepEachCellsCountOfNonBasePoints()
        {
            // bases at 0 and 40: cells [0,20] and [20,100]; all three non-base points lie in the first cell
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 40 }, new double[] { 5, 10, 15 }))
            {
                Assert.True(lib.ExecuteVCKF(0, 200, 10, 5));
                Assert.True(lib.OutputVCKFObservedValue(P("o.csv")));
                Assert.True(lib.OutputVCKFExpectedValue(P("e.csv")));
                Assert.Equal(100 / 6.0 * 2, At(Table(P("o.csv")), "", 10, 1), 9);
                // every simulated point falls in the first cell too, so all lie within 20 m in every run
                List<string[]> lstE = Table(P("e.csv"));
                Assert.Equal(new[] { 50.0, 50.0, 50.0 }, new[] { At(lstE, "", 20, 1), At(lstE, "", 20, 2), At(lstE, "", 20, 3) });
            }
            // local form: non-base points added after Devide and CalcShortestPath; one row per base point (NaN for an empty cell)
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 40 }, null))
            {
                Assert.True(lib.Devide());
                Assert.True(lib.CalcShortestPath(0, -1, true));
                foreach (double x in new double[] { 5, 10, 15 }) lib.AddNonBasePoint(11, x, -1, 0, 0, 0, 0);
                Assert.True(lib.ExecuteLocalCNND(0, 50, 10, 5));
                Assert.True(lib.OutputLocalCNNDObservedValue(P("lo")));
                Assert.True(lib.OutputLocalCNNDExpectedValue(P("le")));
                List<string[]> lstO = Table(P("lo.csv")), lstE = Table(P("le.csv"));
                Assert.Equal(2 / 3.0, At(lstO, "0,1", 10, 3), 9);
                Assert.True(double.IsNaN(At(lstO, "1,2", 10, 3)));
                Assert.Equal(new[] { 1.0, 1.0 }, new[] { At(lstE, "0,1", 20, 4), At(lstE, "0,1", 20, 5) });
            }
            // record form: each non-base point's cell and distance; each cell's count, length and mean distance of a uniform point
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 40 }, new double[] { 30 }))
            {
                Assert.True(lib.ExecuteVCNND(0));
                Assert.Equal(1, Count(lib.MoveFirstVCNNDObservedValue, lib.EOLVCNNDObservedValue, lib.MoveNextVCNNDObservedValue));
                Assert.Equal(2, Count(lib.MoveFirstVCNNDExpectedValue, lib.EOLVCNNDExpectedValue, lib.MoveNextVCNNDExpectedValue));
            }
        }

        [Fact]
        public void LocalCnndSimulationKeepsEachCellsCountWhereCellsTie()
        {
            // a 4×4-node grid: the link x = 200, y 150–200 lies equally far from bases 2 and 3 (cells of 1, 2 and 2 points)
            using (SNAPLib.SNAPLib lib = Network(Grid(3)))
            {
                lib.AddBasePoint(1, 50, 2, 0, 0, 0, 0);
                lib.AddBasePoint(2, 300, 150, 0, 0, 0, 0);
                lib.AddBasePoint(3, 150, 305, 0, 0, 0, 0);
                Assert.True(lib.Devide());
                Assert.True(lib.CalcShortestPath(0, -1, true));
                foreach (double[] xy in new[] { new double[] { 100, 50 }, new double[] { 200, 100 }, new double[] { 0, 250 }, new double[] { 250, 300 }, new double[] { 300, 20 } })
                    lib.AddNonBasePoint(11, xy[0], xy[1], 0, 0, 0, 0);
                Assert.True(lib.ExecuteLocalCNND(0, 99, 50, 5));
                Assert.True(lib.OutputLocalCNNDObservedValue(P("lo")));
                Assert.True(lib.OutputLocalCNNDExpectedValue(P("le")));
                foreach (string[] r in Table(P("le.csv")).Skip(1))
                {
                    // every run's value is a share of its cell's points
                    double dblN = new[] { 1, 2, 2 }[int.Parse(r[0])];
                    Assert.InRange(D(r[4]), 0, D(r[3]));
                    Assert.InRange(D(r[5]), D(r[3]), 1);
                    Assert.Equal(Math.Round(D(r[4]) * dblN), D(r[4]) * dblN, 9);
                    Assert.Equal(Math.Round(D(r[5]) * dblN), D(r[5]) * dblN, 9);
                }
            }
        }
    }
}
