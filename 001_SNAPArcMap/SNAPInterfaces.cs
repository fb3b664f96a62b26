/*
 * Declares interfaces that add read-write properties on top of INetwork and IBasicPoint, so one
 * implementing object carries both the inherited and the added settings.
 */
using ESRI.ArcGIS.Framework;

namespace SNAP_ArcMap
{
    /// <summary>
    /// An implementer must also supply every INetwork member.
    /// </summary>
    public interface IRandomPoint : INetwork
    {
        int RandomPointCount { get; set; }
    }

    public interface INonBasicPoint : IBasicPoint
    {
        string NonBasicPoint_Layer { get; set; }
        string NonBasicPoint_GroupNoField { get; set; }
        double NonBasicPoint_Buffer { get; set; }
    }
    public interface IVoronoi : IBasicPoint
    {
        double MaxDistance { get; set; }
        string Voronoi_AdditiveField { get; set; }
    }

    #region TOPOLOGY

    public interface ITopology : INetwork
    {
        string Dir3 { get; set; }
        string FileName3 { get; set; }
    }

    #endregion
}
