namespace SNAPLib
{
    /// <summary>
    /// Analyses on the network beyond the shortest paths: Delaunay diagram, clustering, random points and polygons.
    /// </summary>
    internal partial class PSNetwork
    {
        #region "解析"

        public bool GenerateRandomPoints(int lngRandomPointCount) { return false; }
        public bool CalcDelaunay(int intDirection) { return false; }
        public bool CalcCluster() { return false; }
        public bool DetectPolygon() { return false; }

        private bool OutputCluster(string strFilePath) { return false; }

        #endregion
    }
}
