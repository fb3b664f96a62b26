namespace SNAPLib
{
    /// <summary>
    /// Network kernel density and interpolation (A-spline, I-spline, IDW) on cells (lixels) of the network.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "カーネル密度・補間"

        /// <summary>節点の値（カーネル密度・補間値）</summary>
        private double NodeValue(int n) { return 0.0; }

        public bool CalcKernelDensity(int intCountinuousType, int intKernelType, double dblBandWidth, double dblCellWidth) { return false; }
        public bool CalcASpline(double dblBandWidth, double dblCellWidth) { return false; }
        public bool CalcISpline(double dblBandWidth, double dblCellWidth) { return false; }
        public bool CalcIDW(int lngSampleCount, double dblExponetial, double dblCellWidth) { return false; }

        #endregion
    }
}
