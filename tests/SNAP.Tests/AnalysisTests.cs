using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static SNAP.Tests.EngineNetwork;

namespace SNAP.Tests
{
    /// <summary>
    /// The engine's random points on a small network built here.
    /// </summary>
    public class AnalysisTests
    {
        [Fact]
        public void RandomPointsLieOnTheNetworkInProportionToLength()
        {
            // a 300 m and a 100 m link: three quarters on the long one (the standard deviation of the share is under 0.007)
            using (SNAPLib.SNAPLib lib = Network(new double[] { 0, 0, 300, 0 }, new double[] { 300, 0, 300, 100 }))
            {
                Assert.True(lib.GenerateRandomPoints(4000));
                List<string[]> lst = Records(lib.MoveFirstRP, lib.EOLRP, lib.GetRecordRP, lib.MoveNextRP);
                // The expected share is 300 / 400 = 0.75, and ±0.03 is over four standard
                // deviations. The corner at x = 300 is left out because it lies on both links.
                Assert.InRange(lst.Count(r => D(r[2]) == 0 && D(r[1]) < 300) / 4000.0, 0.72, 0.78);
            }
        }
    }
}
