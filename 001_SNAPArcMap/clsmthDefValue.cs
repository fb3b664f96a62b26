namespace SNAP_ArcMap
{
    /// <summary>
    /// Default values passed to methods
    /// </summary>
    static class clsmthDefValue
    {
        /// <summary>
        /// Segment type of shpSegment.Create (0:Location 1:voronoi Delaunay triangle)
        /// </summary>
        public static class PointTypeForSegment
        {
            /// <summary>
            /// Only Location is defined here; callers pass 0 to select it.
            /// </summary>
            public const int Location = 0;
        }
    }
}
