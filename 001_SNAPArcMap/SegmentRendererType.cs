/*
 * Enumerates two renderer choices, unique-value and class-breaks, with explicit integer codes 0
 * and 1.
 */
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geodatabase;
using System.Data.OleDb;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Framework;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.SystemUI;
using SNAPLib;


namespace SNAP_ArcMap
{
    /// <summary>
    /// Explicit values keep each member's code fixed if members are reordered.
    /// </summary>
    enum SegmentRendererType
    {
        UniqueValueRenderer = 0,
        ClassBreaksRenderer = 1
    }
}
