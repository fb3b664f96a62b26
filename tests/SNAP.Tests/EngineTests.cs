/*
 * Tests the engine library directly. Each test builds a small network through
 * EngineNetwork.Network, which already sets the bounds and builds the index, then adds points and
 * runs steps such as Devide, CalcShortestPath or CheckNetwork. It asserts on comma-split records
 * or on CSV files written into a folder that xUnit's fresh instance per test creates and deletes.
 * Asserts read columns by position, so they follow the engine's record layout.
 */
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
    /// The engine's network core on small networks built here.
    /// </summary>
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps test instances from sharing or deleting one another's output.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "snap_engine_" + Guid.NewGuid().ToString("N"));

        public EngineTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        private static List<string[]> Segments(SNAPLib.SNAPLib lib)
        {
            return Records(lib.MoveFirstSegment, lib.EOLSegment, lib.GetRecordSegment, lib.MoveNextSegment);
        }

        /// <summary>Reads a CSV the engine wrote: the header, then the rows</summary>
        private List<string[]> Table(string strName)
        {
            // The first row is the header, so callers skip one row before reading data.
            string[] aryLine = File.ReadAllLines(Path.Combine(m_strDir, strName));
            return aryLine.Select(l => l.Split(',')).ToList();
        }

        /// <summary>
        /// Rewrites b2b.csv for the given direction mode on every call, then returns column 4 of
        /// the single row whose columns 0 and 2 match; Single fails if the pair is missing or
        /// repeated. Below, position 0 is the first point added and 1 the second.
        /// </summary>
        private double B2B(SNAPLib.SNAPLib lib, int intDirection, int intFrom, int intTo)
        {
            Assert.True(lib.OutputB2B(Path.Combine(m_strDir, "b2b.csv"), intDirection));
            return D(Table("b2b.csv").Skip(1).Single(r => r[0] == intFrom.ToString() && r[2] == intTo.ToString())[4]);
        }

        [Fact]
        public void OneWayLinksAreHonouredOnlyWhenDirected()
        {
            // A square loop: bottom, right, top, left; the link from node (100,0) to (0,0) is drawn against the loop and flagged Up
            double[][] arySquare = {
                new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 100, 100 },
                new double[] { 100, 100, 0, 100 }, new double[] { 0, 0, 0, 100 } };
            // Only the fourth link is flagged, so it runs from (0,100) down to (0,0), making the
            // loop one-way: bottom, right, top, left.
            bool[] aryUp = { false, false, false, true };
            using (SNAPLib.SNAPLib lib = Network(arySquare, aryUp))
            {
                lib.AddBasePoint(1, 0, 0, 0, 0, 0, 0);
                lib.AddBasePoint(2, 100, 0, 0, 0, 0, 0);
                // Mode 0 ignores the flags: the points lie 100 apart along the bottom link either
                // way.
                Assert.Equal(100.0, B2B(lib, 0, 1, 0), 6);
                // directed: from (100,0) back to (0,0) only round the loop; 2 (inward) arrives already reversed, so it reads alike
                Assert.Equal(300.0, B2B(lib, 1, 1, 0), 6);
                Assert.Equal(300.0, B2B(lib, 2, 1, 0), 6);
                // From (0,0) to (100,0) the bottom link runs with the loop, so the directed
                // distance stays 100.
                Assert.Equal(100.0, B2B(lib, 1, 0, 1), 6);
            }
        }

        [Fact]
        public void PointsSnapToTheNearestLinkUnlessBeyondTheBuffer()
        {
            using (SNAPLib.SNAPLib lib = Network(Grid(2)))
            {
                // Point 7 lies 10 above the y = 0 link, so it snaps to (50,0) with snap distance
                // 10 in column 7 and value 2.5 in column 8; a zero buffer sets no limit.
                lib.AddBasePoint(7, 50, 10, 0, 0, 2.5, 0);
                lib.AddBasePoint(8, 150, 190, 0, 5, 0, 0);
                // Point 9 is 4 from the y = 100 link, inside its 5 m buffer, so it snaps to
                // (120,100).
                lib.AddNonBasePoint(9, 120, 104, 0, 5, 4, 0);
                lib.AddNonBasePoint(10, 130, 198, 0, 0, 0, 0);     // nearer a link of the next index cell than one of its own
                List<string[]> lstAP = Records(lib.MoveFirstAP, lib.EOLAP, lib.GetRecordAP, lib.MoveNextAP);
                List<string[]> lstNAP = Records(lib.MoveFirstNAP, lib.EOLNAP, lib.GetRecordNAP, lib.MoveNextNAP);
                // Base and non-base access points share one list in the order added; point 8 is
                // absent because it lies beyond its buffer.
                Assert.Equal(new[] { "7", "9", "10" }, lstAP.Select(r => r[0]));
                Assert.Equal(new[] { 130.0, 200.0 }, new[] { D(lstAP[2][1]), D(lstAP[2][2]) });
                Assert.Equal(new[] { 50.0, 0.0 }, new[] { D(lstAP[0][1]), D(lstAP[0][2]) });
                Assert.Equal(10.0, D(lstAP[0][7]), 6);
                Assert.Equal(2.5, D(lstAP[0][8]), 6);
                Assert.Equal(new[] { 120.0, 100.0 }, new[] { D(lstAP[1][1]), D(lstAP[1][2]) });
                Assert.Equal(4.0, D(lstAP[1][8]), 6);     // a non-base point keeps its value too
                // 10 m from the grid with a 5 m buffer: left out as a non-access point where it stands
                Assert.Equal("8", lstNAP.Single()[0]);
                Assert.Equal(new[] { 150.0, 190.0, 2 }, new[] { D(lstNAP[0][1]), D(lstNAP[0][2]), D(lstNAP[0][4]) });
            }
        }

        [Fact]
        public void DevideSplitsLinksAtAccessPoints()
        {
            using (SNAPLib.SNAPLib lib = Network(new[] { new double[] { 0, 0, 100, 0 } }))
            {
                // Both points snap to (30,0) from opposite sides, so there is only one cut.
                lib.AddBasePoint(1, 30, 5, 0, 0, 0, 0);
                lib.AddBasePoint(2, 30, -5, 0, 0, 0, 0);
                Assert.Single(Segments(lib));
                Assert.True(lib.Devide());
                List<string[]> lst = Segments(lib);
                // Column 9 holds the piece lengths: 30 up to the cut, 70 beyond it.
                Assert.Equal(new[] { 30.0, 70.0 }, lst.Select(r => D(r[9])).OrderBy(d => d));
                Assert.All(lst, r => Assert.Equal("1", r[12]));     // the feature's group number stays on both pieces
                // both points share the one access node that joins the two pieces
                List<string[]> lstAP = Records(lib.MoveFirstAP, lib.EOLAP, lib.GetRecordAP, lib.MoveNextAP);
                Assert.Equal(lstAP[0][5], lstAP[1][5]);
                Assert.Equal(2, int.Parse(lstAP[0][9]));
            }
        }

        [Fact]
        public void LinkWithinTheVertexToleranceIsLeftOutAndTheLinksAfterItKept()
        {
            // the first link's ends lie closer than the tolerance (0.001), so they share one node
            using (SNAPLib.SNAPLib lib = Network(new[] { new double[] { 0, 0, 0.0005, 0 }, new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 100, 50 } }))
            {
                // Column 12 shows link 1 dropped while links 2 and 3 remain, and the network still
                // checks as connected.
                Assert.Equal(new[] { "2", "3" }, Segments(lib).Select(r => r[12]));
                Assert.True(lib.CheckNetwork());
            }
        }

        [Fact]
        public void DisconnectedNetworkIsFoundAndClassified()
        {
            using (SNAPLib.SNAPLib lib = Network(new[] { new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 100, 50 }, new double[] { 300, 0, 400, 0 } }))
            {
                // Links 1 and 2 meet at (100,0); link 3 touches neither, so the check fails with
                // two parts.
                Assert.False(lib.CheckNetwork());
                Assert.Equal(2, lib.CheckNetwork_GetNetworkCount());
                Assert.True(lib.CheckNetwork_ClassifyNetwork());
                List<string[]> lst = Segments(lib);
                // After classifying, column 11 carries the part number of each segment.
                Assert.Equal(new[] { "1", "1", "2" }, lst.Select(r => r[11]));
            }
            using (SNAPLib.SNAPLib lib = Network(Grid(2)))
                Assert.True(lib.CheckNetwork());
        }

        [Fact]
        public void LinkBetweenTwoGeneratorsSplitsAtEqualDistance()
        {
            foreach (bool blnAdditive in new[] { false, true })
                using (SNAPLib.SNAPLib lib = Network(new[] { new double[] { 0, 0, 100, 0 } }))
                {
                    // The last argument gives point 1 a head start of 20 in the additive run: 20 +
                    // d = 100 − d puts the split at d = 40, while the plain run splits at 50.
                    lib.AddBasePoint(1, 0, 0, 0, 0, 0, 20);
                    lib.AddBasePoint(2, 100, 0, 0, 0, 0, 0);
                    Assert.True(lib.Devide());
                    Assert.True(lib.CalcShortestPath(0, -1, blnAdditive));
                    List<string[]> lst = Segments(lib);
                    double dblSplit = blnAdditive ? 40 : 50;
                    Assert.Equal(2, lst.Count);
                    string[] aryOne = lst.Single(r => r[11] == "1");
                    // Column 4 of generator 1's piece reads the split; generator 2's piece has the
                    // remaining length, 60 or 50, in column 9.
                    Assert.Equal(dblSplit, D(aryOne[4]), 6);
                    Assert.Equal(100 - dblSplit, D(lst.Single(r => r[11] == "2")[9]), 6);
                    Assert.All(lst, r => Assert.Equal("1", r[17]));
                    string[] aryBP = Records(lib.MoveFirstBP, lib.EOLBP, lib.GetRecordBP, lib.MoveNextBP).Single();
                    Assert.Equal(dblSplit, D(aryBP[1]), 6);
                }
        }

        [Fact]
        public void TieOnANodeGivesNoZeroLengthPiece()
        {
            // bases at both ends of a 200 m line: the middle node is 100 m from both, at the From end of one link and
            // the To end of the other; either drawing puts the tie at the From end of the link whose node went to the other base
            foreach (bool blnReverse in new[] { false, true })
                using (SNAPLib.SNAPLib lib = Network(blnReverse ? new[] { new double[] { 100, 0, 0, 0 }, new double[] { 200, 0, 100, 0 } }
                    : new[] { new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 200, 0 } }))
                {
                    lib.AddBasePoint(1, 0, 0, 0, 0, 0, 0);
                    lib.AddBasePoint(2, 200, 0, 0, 0, 0, 0);
                    Assert.True(lib.Devide());
                    Assert.True(lib.CalcShortestPath(0, -1, true));
                    // Both links stay whole at 100 each: cutting at the tied node would leave a
                    // piece of length zero.
                    Assert.Equal(new[] { 100.0, 100.0 }, Segments(lib).Select(r => D(r[9])));
                    Assert.Empty(Records(lib.MoveFirstBP, lib.EOLBP, lib.GetRecordBP, lib.MoveNextBP));
                }
        }

        [Fact]
        public void MaximumDistanceLeavesFartherPartsUnassigned()
        {
            using (SNAPLib.SNAPLib lib = Network(new[] { new double[] { 0, 0, 100, 0 }, new double[] { 100, 0, 200, 0 } }))
            {
                lib.AddBasePoint(5, 0, 0, 0, 0, 0, 0);
                // A reach of 130 passes the node at 100 and goes 30 into the second link, which is
                // cut there.
                Assert.True(lib.CalcShortestPath(0, 130));
                List<string[]> lst = Segments(lib);
                // Assigned pieces sum to 130; the remaining 70 m piece is unassigned, with −1 as
                // its generator in column 11.
                Assert.Equal(130.0, lst.Where(r => r[17] == "1").Sum(r => D(r[9])), 6);
                Assert.Equal("-1", lst.Single(r => r[17] == "0")[11]);
                // The node at x = 200 lies beyond the reach, so its column 5 stays empty.
                string[] aryFar = Records(lib.MoveFirstNP, lib.EOLNP, lib.GetRecordNP, lib.MoveNextNP).Single(r => D(r[1]) == 200);
                Assert.Equal("", aryFar[5]);
            }
        }

        [Fact]
        public void B2NBGivesMinusOneForAPointBeyondItsBuffer()
        {
            using (SNAPLib.SNAPLib lib = Network(Grid(2)))
            {
                lib.AddBasePoint(1, 0, 0, 0, 0, 0, 0);
                // Point 31 snaps to (100,150): from the origin that is 100 along y = 0 plus 150
                // up, 250.
                lib.AddNonBasePoint(31, 100, 150, 0, 0, 0, 0);
                // Point 32 is far outside the grid and its 10 m buffer, so its distance is written
                // as −1.
                lib.AddNonBasePoint(32, 500, 500, 0, 10, 0, 0);
                Assert.True(lib.OutputB2NB(Path.Combine(m_strDir, "b2nb.csv"), 0));
                Assert.Equal(new[] { "250", "-1" }, Table("b2nb.csv").Skip(1).Select(r => r[4]));
            }
        }
    }
}
