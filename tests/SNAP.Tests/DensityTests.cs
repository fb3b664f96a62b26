using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;
using static SNAP.Tests.EngineNetwork;

namespace SNAP.Tests
{
    /// <summary>
    /// Network kernel density and interpolation on cells of small networks built here.
    /// </summary>
    public class DensityTests
    {
        /// <summary>Arms of length 100 from the origin towards each (dx, dy)</summary>
        private static SNAPLib.SNAPLib Star(params int[][] aryDir)
        {
            return Network(aryDir.Select(d => new double[] { 0, 0, 100 * d[0], 100 * d[1] }).ToArray());
        }

        private static List<string[]> Segments(SNAPLib.SNAPLib lib)
        {
            List<string[]> lst = new List<string[]>();
            for (lib.MoveFirstSegment(); !lib.EOLSegment(); lib.MoveNextSegment()) lst.Add(lib.GetRecordSegment().Split(','));
            Assert.All(lst, r => Assert.Equal("1", r[17]));
            return lst;
        }

        /// <summary>Kernel mass on the cells of group number intGroup (0: all): Σ value × cell length</summary>
        private static double Mass(List<string[]> lst, int intGroup = 0)
        {
            return lst.Where(r => intGroup == 0 || r[12] == intGroup.ToString()).Sum(r => D(r[15]) * D(r[10]));
        }

        /// <summary>Value of the cell whose centre lies at x on a line along the x axis</summary>
        private static double At(List<string[]> lst, double dblX)
        {
            return D(lst.Single(r => Math.Abs((D(r[1]) + D(r[4])) / 2 - dblX) < 1e-6)[15]);
        }

        [Fact]
        public void ContinuousKernelOfOnePointIntegratesToOne()
        {
            using (SNAPLib.SNAPLib lib = Star(new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 }))
            {
                Assert.False(lib.CalcKernelDensity(1, 3, 60, 1));     // no point yet
                lib.AddBasePoint(1, -20, 3, 0, 0, 0);
                Assert.False(lib.CalcKernelDensity(1, 3, 0, 1));
                Assert.False(lib.CalcKernelDensity(1, 3, 60, -1));
                // the kernel reaches 40 past the node of degree 4 into all four arms
                Assert.True(lib.CalcKernelDensity(1, 3, 60, 1));
                List<string[]> lst = Segments(lib);
                Assert.Equal(400, lst.Count);
                Assert.Equal(1.0, Mass(lst), 3);
                Assert.True(Mass(lst, 3) > 0.01);
            }
        }

        [Fact]
        public void DiscontinuousKernelSplitsMassEquallyAtANode()
        {
            using (SNAPLib.SNAPLib lib = Star(new[] { -1, 0 }, new[] { 1, 0 }, new[] { 0, 1 }))
            {
                lib.AddBasePoint(1, -20, 0, 0, 0, 0);
                Assert.True(lib.CalcKernelDensity(0, 3, 60, 1));
                List<string[]> lst = Segments(lib);
                double dblArriving = 1 - Mass(lst, 1);
                Assert.True(dblArriving > 0.05);
                Assert.Equal(dblArriving / 2, Mass(lst, 2), 3);
                Assert.Equal(dblArriving / 2, Mass(lst, 3), 3);
            }
        }

        [Fact]
        public void IDWReproducesAConstantField()
        {
            using (SNAPLib.SNAPLib lib = Star(new[] { -1, 0 }, new[] { 1, 0 }, new[] { 0, 1 }))
            {
                lib.AddBasePoint(1, -70, 0, 0, 0, 7);
                lib.AddBasePoint(2, 30, 0, 0, 0, 7);
                lib.AddBasePoint(3, 0, 55, 0, 0, 7);
                Assert.True(lib.CalcIDW(2, 2, 10));
                Assert.All(Segments(lib), r => Assert.Equal(7.0, D(r[15]), 9));
                for (lib.MoveFirstNP(); !lib.EOLNP(); lib.MoveNextNP()) Assert.Equal(7.0, D(lib.GetRecordNP().Split(',')[8]), 9);
            }
        }

        [Fact]
        public void ISplinePassesThroughTheObservedValuesAndASplineSmooths()
        {
            double[] aryX = { 35, 55, 85 }, aryZ = { 10, 20, 5 };
            foreach (bool blnI in new[] { true, false })
                using (SNAPLib.SNAPLib lib = Network(new double[] { 0, 0, 100, 0 }))
                {
                    for (int i = 0; i < aryX.Length; i++) lib.AddBasePoint(i + 1, aryX[i], 0, 0, 0, aryZ[i]);
                    Assert.True(blnI ? lib.CalcISpline(30, 10) : lib.CalcASpline(30, 10));
                    List<string[]> lst = Segments(lib);
                    if (blnI)
                        for (int i = 0; i < aryX.Length; i++) Assert.Equal(aryZ[i], At(lst, aryX[i]), 6);
                    else
                        Assert.InRange(At(lst, 55), aryZ.Average(), 19.0);
                }
        }
    }
}
