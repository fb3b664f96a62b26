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
    /// The simulations of the nearest-neighbour distance and K-function methods on a 100 m line and a grid built here.
    /// </summary>
    public class PointPatternTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own new directory, so output files from different tests never
        /// collide.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "snap_pp_" + Guid.NewGuid().ToString("N"));

        public PointPatternTests() { Directory.CreateDirectory(m_strDir); }

        /// <summary>
        /// Deleting recursively also removes the CSV files the tests wrote.
        /// </summary>
        public void Dispose() { Directory.Delete(m_strDir, true); }

        /// <summary>A straight 100 m line of two links, with base points and non-base points at the given x</summary>
        private static SNAPLib.SNAPLib Line(double[] aryBase, double[] aryNonBase)
        {
            SNAPLib.SNAPLib lib = new SNAPLib.SNAPLib();
            // The boundary leaves a 10 m margin around both ends of the line.
            Assert.True(lib.SetBoundary(-10, 110, -10, 10, 0, 0, 0.001));
            lib.AddSegment(1, false, 50, 0, 0, 0, 50, 0, 0);
            lib.AddSegment(1, false, 50, 50, 0, 0, 100, 0, 0);
            Assert.True(lib.CreateIndex());
            for (int i = 0; i < aryBase.Length; i++) lib.AddBasePoint(i + 1, aryBase[i], 1, 0, 0, 0, 0);
            // Non-base ids start at 11, so they stay apart from base ids for up to ten bases. A
            // null array adds no non-base points.
            if (aryNonBase != null)
                for (int i = 0; i < aryNonBase.Length; i++) lib.AddNonBasePoint(i + 11, aryNonBase[i], -1, 0, 0, 0, 0);
            return lib;
        }

        private string P(string strName) { return Path.Combine(m_strDir, strName); }

        private static List<string[]> Table(string strPath) { return File.ReadAllLines(strPath).Select(l => l.Split(',')).ToList(); }

        /// <summary>The value in column intCol of the row whose key columns (all before Distance) and distance match</summary>
        private static double At(List<string[]> lst, string strKey, double dblT, int intCol)
        {
            int intDist = Array.IndexOf(lst[0], "Distance");
            // Single throws unless exactly one row matches. The distance has to match exactly
            // after parsing.
            return D(lst.Skip(1).Single(r => string.Join(",", r.Take(intDist)) == strKey && D(r[intDist]) == dblT)[intCol]);
        }

        [Fact]
        public void CrossNndSimulationPlacesNonBasePointsUniformlyByLength()
        {
            // bases at both ends of the 100 m line: a random point lies within 20 m of an end with probability 0.4
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 100 }, Enumerable.Range(1, 20).Select(i => i * 5.0).ToArray()))
            {
                Assert.True(lib.ExecuteCNND(0, 400, 10, 10));
                Assert.True(lib.OutputCNNDExpectedValue(P("e.csv")));
                List<string[]> lstE = Table(P("e.csv"));
                // A precision of 1 compares after rounding to one decimal, so roughly 0.35 to 0.45
                // passes.
                Assert.Equal(0.4, At(lstE, "", 20, 1), 1);
                // 20 points: the 5 % and 95 % runs lie about 0.2 from the mean
                Assert.InRange(At(lstE, "", 20, 2), 0.1, 0.39);
                Assert.InRange(At(lstE, "", 20, 3), 0.41, 0.7);
            }
        }

        [Fact]
        public void VoronoiMethodsKeepEachCellsCountOfNonBasePoints()
        {
            // bases at 0 and 40: cells [0,20] and [20,100]; all three non-base points lie in the first cell
            using (SNAPLib.SNAPLib lib = Line(new double[] { 0, 40 }, new double[] { 5, 10, 15 }))
            {
                Assert.True(lib.ExecuteVCKF(0, 200, 10, 5));
                Assert.True(lib.OutputVCKFExpectedValue(P("e.csv")));
                // every simulated point falls in the first cell too, so all lie within 20 m in every run
                List<string[]> lstE = Table(P("e.csv"));
                // The mean and both envelope columns are equal because every run gives the same
                // value.
                Assert.Equal(new[] { 50.0, 50.0, 50.0 }, new[] { At(lstE, "", 20, 1), At(lstE, "", 20, 2), At(lstE, "", 20, 3) });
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
                // The file is read back as "le.csv", so this output call adds the extension
                // itself.
                Assert.True(lib.OutputLocalCNNDExpectedValue(P("le")));
                foreach (string[] r in Table(P("le.csv")).Skip(1))
                {
                    // every run's value is a share of its cell's points: no NaN, and the envelope's runs in steps of 1 / count
                    double dblN = new[] { 1, 2, 2 }[int.Parse(r[0])];
                    Assert.All(r.Skip(3), v => Assert.InRange(D(v), 0, 1));
                    // The value times the count must be whole to 9 decimals. For example, 0.5 × 2
                    // = 1.
                    Assert.Equal(Math.Round(D(r[4]) * dblN), D(r[4]) * dblN, 9);
                    Assert.Equal(Math.Round(D(r[5]) * dblN), D(r[5]) * dblN, 9);
                }
            }
        }
    }
}
