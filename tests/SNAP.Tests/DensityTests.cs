using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;
using static SNAP.Tests.EngineNetwork;

namespace SNAP.Tests
{
    /// <summary>
    /// Network kernel density on cells of small networks built here: how the kernel passes a node.
    /// </summary>
    public class DensityTests
    {
        /// <summary>Arms of length 100 from the origin towards each (dx, dy)</summary>
        private static SNAPLib.SNAPLib Star(params int[][] aryDir)
        {
            // Each arm is its own segment, so the group numbers 1, 2, … follow the order of
            // aryDir.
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
            // Field 15 is the cell's value and field 10 its length; group 0 takes every cell.
            return lst.Where(r => intGroup == 0 || r[12] == intGroup.ToString()).Sum(r => D(r[15]) * D(r[10]));
        }

        [Fact]
        public void ContinuousKernelOfOnePointIntegratesToOne()
        {
            using (SNAPLib.SNAPLib lib = Star(new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 }))
            {
                Assert.False(lib.CalcKernelDensity(1, 3, 60, 1));     // no point yet
                lib.AddBasePoint(1, -20, 3, 0, 0, 0);
                // A bandwidth of 0 is refused.
                Assert.False(lib.CalcKernelDensity(1, 3, 0, 1));
                // So is a cell width below zero.
                Assert.False(lib.CalcKernelDensity(1, 3, 60, -1));
                // the kernel reaches 40 past the node of degree 4 into all four arms
                Assert.True(lib.CalcKernelDensity(1, 3, 60, 1));
                List<string[]> lst = Segments(lib);
                // Four 100 m arms in 1 m cells make 400 cells.
                Assert.Equal(400, lst.Count);
                Assert.Equal(1.0, Mass(lst), 3);
                // Group 3 is the arm towards +y, which the point at x = −20 reaches only through
                // the node.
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
                // Whatever is not on the point's own arm has passed the node.
                double dblArriving = 1 - Mass(lst, 1);
                Assert.True(dblArriving > 0.05);
                // The node has degree 3, so each of the two other arms takes half of what passed.
                Assert.Equal(dblArriving / 2, Mass(lst, 2), 3);
                Assert.Equal(dblArriving / 2, Mass(lst, 3), 3);
            }
        }
    }
}
