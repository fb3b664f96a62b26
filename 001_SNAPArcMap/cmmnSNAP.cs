namespace SNAP_ArcMap
{
    /// <summary>
    /// Constants for SNAPLib (interpolation types = index of the form's type list)
    /// </summary>
    static class cmmnSNAP
    {
        /// <summary>
        /// The values must stay 0-based and consecutive to match list order.
        /// </summary>
        public const int INTERPOLATE_ASPLINE = 0;
        public const int INTERPOLATE_ISPLINE = 1;
        public const int INTERPOLATE_IDW = 2;
    }
}
