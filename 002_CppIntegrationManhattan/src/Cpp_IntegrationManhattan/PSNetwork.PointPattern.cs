namespace SNAPLib
{
    /// <summary>
    /// Nearest-neighbour distance and K-function methods (global, cross, Voronoi cross and local) with their
    /// simulation envelopes, and their CSV and R outputs.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "最近隣距離法・K関数法"

        public bool Execute(Method mth, int intDirection, int lngSimulationCount, double dblInterval, double dblUpperLower) { return false; }
        public bool ExecuteNND() { return false; }
        public bool ExecuteVCNND(int intDirection) { return false; }
        public bool ExecuteLocalCKF(int intDirection, int intSimulationCount, double dblInterval, double dblUpperLower, string strPath1, string strPath2, string strPath3) { return false; }

        private bool OutputResult(Table tbl, Method mth, string strFilePath)
        {
            if (tbl == Table.Cluster) return OutputCluster(strFilePath);
            return false;
        }

        #endregion
    }
}
