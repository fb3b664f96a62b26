using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace SNAP.Tests
{
    /// <summary>
    /// Small networks for the engine tests, and the records the engine lists.
    /// </summary>
    internal static class EngineNetwork
    {
        /// <summary>Two-way network from segments (x1, y1, x2, y2); segment i has group number i + 1 and its drawn length</summary>
        public static SNAPLib.SNAPLib Network(params double[][] arySegment)
        {
            return Network(arySegment, null);
        }

        /// <summary>The same with one-way flags: aryUp[i] = the segment runs against its drawing</summary>
        public static SNAPLib.SNAPLib Network(double[][] arySegment, bool[] aryUp)
        {
            SNAPLib.SNAPLib lib = new SNAPLib.SNAPLib();
            // The boundary is the box round all segment ends. 0.001 is the vertex tolerance: ends
            // closer than that share one node.
            Assert.True(lib.SetBoundary(arySegment.Min(s => Math.Min(s[0], s[2])), arySegment.Max(s => Math.Max(s[0], s[2])),
                arySegment.Min(s => Math.Min(s[1], s[3])), arySegment.Max(s => Math.Max(s[1], s[3])), 0, 0, 0.001));
            for (int i = 0; i < arySegment.Length; i++)
            {
                double[] s = arySegment[i];
                double dblLen = Math.Sqrt((s[2] - s[0]) * (s[2] - s[0]) + (s[3] - s[1]) * (s[3] - s[1]));
                // Both ends lie at z = 0.
                lib.AddSegment(i + 1, aryUp != null && aryUp[i], dblLen, s[0], s[1], 0, s[2], s[3], 0);
            }
            Assert.True(lib.CreateIndex());
            return lib;
        }

        /// <summary>A grid of intBlocks × intBlocks blocks of 100 m, its lower left node at the origin</summary>
        public static double[][] Grid(int intBlocks)
        {
            List<double[]> lst = new List<double[]>();
            for (int i = 0; i <= intBlocks; i++)
                for (int j = 0; j < intBlocks; j++)
                {
                    // Row i gives the horizontal links at y = 100·i, and column i the vertical
                    // ones at x = 100·i. Grid(2) therefore has 3 × 2 × 2 = 12 links.
                    lst.Add(new double[] { j * 100, i * 100, (j + 1) * 100, i * 100 });
                    lst.Add(new double[] { i * 100, j * 100, i * 100, (j + 1) * 100 });
                }
            return lst.ToArray();
        }

        public static List<string[]> Records(Func<bool> fFirst, Func<bool> fEOL, Func<string> fGet, Func<bool> fNext)
        {
            List<string[]> lst = new List<string[]>();
            // Fields are split on commas, so no field may contain one.
            for (fFirst(); !fEOL(); fNext()) lst.Add(fGet().Split(','));
            return lst;
        }

        /// <summary>
        /// Invariant culture, so a dot decimal parses whatever the current culture is.
        /// </summary>
        public static double D(string str) { return double.Parse(str, CultureInfo.InvariantCulture); }
    }
}
