namespace SNAPLib
{
    /// <summary>
    /// Analyses on the network beyond the shortest paths, and the licence calls.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "解析"

        /// <summary>節点の値（カーネル密度・補間値）</summary>
        private double NodeValue(int n) { return 0.0; }

        public bool GenerateRandomPoints(int lngRandomPointCount) { return false; }
        public bool CalcKernelDensity(int intCountinuousType, int intKernelType, double dblBandWidth, double dblCellWidth) { return false; }
        public bool CalcASpline(double dblBandWidth, double dblCellWidth) { return false; }
        public bool CalcISpline(double dblBandWidth, double dblCellWidth) { return false; }
        public bool CalcIDW(int lngSampleCount, double dblExponetial, double dblCellWidth) { return false; }
        public bool CalcDelaunay(int intDirection) { return false; }
        public bool CalcCluster() { return false; }
        public bool DetectPolygon() { return false; }

        public bool Execute(Method mth, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower) { return false; }
        public bool ExecuteNND() { return false; }
        public bool ExecuteVCNND(int intDirection) { return false; }
        public bool ExecuteLocalCKF(int intDirection, int intSimulationCount, double dblInterval, double dblUpperLower, string strPath1, string strPath2, string strPath3) { return false; }

        private bool OutputResult(Table tbl, Method mth, string strFilePath) { return false; }

        #endregion

        #region "ライセンス"

        public string GetPCID() { return ""; }
        public string GetLicenseKey() { return ""; }
        public int CheckLicenseKey(string strPCID, string strLicenseKey, ref string strFrom, ref string strTo) { return -1; }
        public int DeleteLicenseKey() { return -1; }

        #endregion
    }
}
