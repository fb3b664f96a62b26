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
    /// Network kernel density and interpolation (A-spline, I-spline, IDW) through their analysis classes as the
    /// commands create them, and the dialogs' checks of bandwidth and cell width.
    /// </summary>
    public class DensityJobTests : JobHost
    {
        // A street along x from 0 to 1000 in five 200 m links
        private static readonly double[][] m_aryStreet = Enumerable.Range(0, 5).Select(i => new double[] { 200 * i, 0, 200 * i + 200, 0 }).ToArray();

        /// <summary>
        /// Sets what kernel density and interpolation share: the layers, both output files in Dir,
        /// and every point type in the point layer.
        /// </summary>
        private void SetJob(IBasicPoint pJob, string strName)
        {
            pJob.Network_Layer = "net";
            pJob.Network_GroupNoField = "GrpNo";
            pJob.BasicPoint_Layer = "pts";
            pJob.BasicPoint_GroupNoField = "ID";
            pJob.Dir1 = pJob.Dir2 = Dir;
            pJob.FileName1 = strName;
            pJob.FileName2 = strName + "pt";
            pJob.Output_Node = pJob.Output_AccessPoint = pJob.Output_NonAccessPoint = pJob.Output_BoundaryPoint = true;
        }

        /// <summary>Runs an interpolation of the "Value" field of "pts" with the given method; returns its segment rows</summary>
        private List<IAttributesTable> Interpolate(int intType, double dblBandWidth)
        {
            amInterpolation am = new amInterpolation(m_application);
            SetJob(am, "ip");
            am.ObservedValueField = "Value";
            am.InterpolationType = intType;
            am.BandWidth = dblBandWidth;
            am.CellWidth = 10;
            am.SamplePointCount = 2;
            am.Rambda = 2;
            bool blnOK;
            Assert.Equal(new[] { Message(94) }, Answering(am.Excecute, out blnOK, "OK"));
            Assert.True(blnOK);
            Assert.Equal(new[] { "net", "pts", "ip", "ippt" }, LayerNames());
            List<IAttributesTable> lst = Read("ip");
            // Each segment row carries one value: its Average equals its FromVal.
            Assert.All(lst, r => Assert.Equal(D(r["Average"]), D(r["FromVal"])));
            return lst;
        }

        /// <summary>The value the interpolation gives at each observed point (ZVal of the access points), by x</summary>
        private List<double> AtObservedPoints()
        {
            // PntType 1 picks the observed points. Ordering by x matches the order in which the
            // tests add them.
            return Read("ippt").Where(r => Convert.ToInt32(r["PntType"]) == 1).OrderBy(r => D(r["X"])).Select(r => D(r["ZVal"])).ToList();
        }

        private static double At(List<IAttributesTable> lst, double dblX)
        {
            // Cells start at x = 0 and are 10 m wide, so the cell 300–310 has its midpoint at 305.
            // Single throws unless exactly one cell is centred there.
            return D(lst.Single(r => Math.Abs((D(r["FromX"]) + D(r["ToX"])) / 2 - dblX) < 1e-6)["Average"]);
        }

        [Fact]
        public void KernelDensityIntegratesToThePointCount()
        {
            AddNetwork(m_aryStreet);
            AddPoints("pts", new double[] { 300, 5 }, new double[] { 500, -5 }, new double[] { 520, 3 });
            amKernelDensity am = new amKernelDensity(m_application);
            SetJob(am, "kd");
            am.BandWidth = 100;
            am.CellWidth = 10;
            bool blnOK;
            // the engine's records read alike where decimals are written with a comma
            Assert.Equal(new[] { Message(109) }, Answering(InCommaCulture(am.Excecute), out blnOK, "OK"));
            Assert.True(blnOK);
            Assert.Equal(new[] { "net", "pts", "kd", "kdpt" }, LayerNames());
            List<IAttributesTable> lst = Read("kd");
            // Density times cell length, summed over the street, gives back the three points to
            // two decimals.
            Assert.Equal(3.0, lst.Sum(r => D(r["Average"]) * D(r["Length"])), 2);
            // Here ToVal also equals the cell's Average.
            Assert.All(lst, r => Assert.Equal(D(r["Average"]), D(r["ToVal"])));
            // quartic kernel 5 m from the point at x = 300: 15/1600 · (1 − 0.05²)²
            Assert.Equal(15.0 / 1600 * Math.Pow(1 - 0.0025, 2), At(lst, 305), 9);
            // The point row of type 2 at x = 305 carries the same value as the cell centred there.
            Assert.Equal(At(lst, 305), D(Read("kdpt").Single(r => Convert.ToInt32(r["PntType"]) == 2 && D(r["X"]) == 305)["ZVal"]), 9);
        }

        [Fact]
        public void ASplineMovesTheObservedValuesHalfwayToTheirMean()
        {
            AddNetwork(m_aryStreet);
            AddPoints("pts", new double[] { 105, 0, 2 }, new double[] { 455, 0, 8 }, new double[] { 805, 0, 14 });
            // the points lie farther apart than the support: f(xᵢ) = (zᵢ + m) / 2, and m away from them
            List<IAttributesTable> lst = Interpolate(cmmnSNAP.INTERPOLATE_ASPLINE, 100);
            // m = (2 + 8 + 14) / 3 = 8, so the points take (2 + 8) / 2 = 5, (8 + 8) / 2 = 8 and
            // (14 + 8) / 2 = 11. They lie 350 m apart, more than twice the 100 m bandwidth.
            Assert.Equal(new[] { 5.0, 8.0, 11.0 }, AtObservedPoints().Select(d => Math.Round(d, 9)));
            Assert.Equal(5.0, At(lst, 105), 9);
            // x = 305 lies beyond the 100 m support of every point, so the curve there is m.
            Assert.Equal(8.0, At(lst, 305), 9);
        }

        [Fact]
        public void ISplinePassesThroughTheObservedValues()
        {
            AddNetwork(m_aryStreet);
            AddPoints("pts", new double[] { 205, 0, 3 }, new double[] { 455, 0, 8 }, new double[] { 705, 0, -1 });
            List<IAttributesTable> lst = Interpolate(cmmnSNAP.INTERPOLATE_ISPLINE, 300);
            Assert.Equal(new[] { 3.0, 8.0, -1.0 }, AtObservedPoints().Select(d => Math.Round(d, 9)));
            // The cells centred on the points (200–210, 450–460, 700–710) match the observed
            // values too.
            Assert.Equal(new[] { 3.0, 8.0, -1.0 }, new[] { 205, 455, 705 }.Select(x => Math.Round(At(lst, x), 9)));
        }

        [Fact]
        public void IDWOfAConstantFieldIsThatConstant()
        {
            AddNetwork(m_aryStreet);
            AddPoints("pts", new double[] { 30, 4, 7 }, new double[] { 410, -2, 7 }, new double[] { 980, 0, 7 });
            List<IAttributesTable> lst = Interpolate(cmmnSNAP.INTERPOLATE_IDW, 0);
            // 1000 m in 10 m cells gives 100 rows. A bandwidth of 0 is accepted for IDW.
            Assert.Equal(100, lst.Count);
            // A weighted mean of equal values is that value, whatever the weights.
            Assert.All(lst, r => Assert.Equal(7.0, D(r["Average"]), 9));
        }

        [Fact]
        public void BandWidthOrCellWidthNotPositiveShowsItsMessage()
        {
            AddNetwork(m_aryStreet);
            AddPoints("pts", new double[] { 300, 5, 1 });
            using (IKernelDensity pKernelDensity = new amKernelDensity(m_application))
            using (frmKernelDensity frm = new frmKernelDensity(pKernelDensity))
                RunDialog(frm, "txtBandWidth", "-1", "kd", 109);
            using (IInterpolation pInterpolation = new amInterpolation(m_application))
            using (frmInterpolation frm = new frmInterpolation(pInterpolation))
                RunDialog(frm, "txtCellWidth", "0", "ip", 94);
            // Each dialog's run adds its two layers; the refused entries add none.
            Assert.Equal(new[] { "net", "pts", "kd", "kdpt", "ip", "ippt" }, LayerNames());
        }

        /// <summary>
        /// Shows the dialog, clicks Execute with strBad in the text box (its message, no run), then with 100 and the
        /// boundary-point box checked: the run ends with message intDone and its point layer holds the cell ends
        /// </summary>
        private void RunDialog(Form frm, string strTextBox, string strBad, string strName, int intDone)
        {
            // The form is shown first so that PerformClick on Execute takes effect.
            frm.Show();
            // The bad entry shows one message and starts no run.
            Assert.Equal(new[] { Message(123) }, Click(frm, strTextBox, strBad));
            ((TextBox)frm.Controls.Find("txtOutputPath1", true).Single()).Text = Dir + strName;
            ((TextBox)frm.Controls.Find("txtOutputPath2", true).Single()).Text = Dir + strName + "pt";
            CheckBox chkBoundaryPoint = (CheckBox)frm.Controls.Find("chkBoundaryPoint", true).Single();
            Assert.True(chkBoundaryPoint.Visible);
            chkBoundaryPoint.Checked = true;
            Assert.Equal(new[] { Message(intDone) }, Click(frm, strTextBox, "100"));
            // Points of type 3 appear because the boundary-point box was checked.
            Assert.Contains(Read(strName + "pt"), r => Convert.ToInt32(r["PntType"]) == 3);
        }

        /// <summary>Sets the text box and clicks Execute; returns the messages shown</summary>
        private static List<string> Click(Form frm, string strTextBox, string strText)
        {
            ((TextBox)frm.Controls.Find(strTextBox, true).Single()).Text = strText;
            Button btnExecute = (Button)frm.Controls.Find("btnExecute", true).Single();
            bool blnOK;
            return Answering(() => { btnExecute.PerformClick(); return true; }, out blnOK, "OK");
        }
    }
}
