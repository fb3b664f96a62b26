/*
 * Lists four point kinds as an enumeration with fixed integer codes 0 to 3.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using SNAPLib;

namespace SNAP_ArcMap
{
    /// <summary>
    /// Explicit values keep each member's code fixed even if members are reordered.
    /// </summary>
    enum PointType 
    {
        Node = 0,
        AccessPoint = 1,
        NonAccessPoint =2,
        BoundaryPoint = 3
    }
}
