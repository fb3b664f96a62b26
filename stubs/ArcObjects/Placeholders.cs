// Stand-in for ArcObjects namespaces that the SNAP add-in only imports: each needs one type so that
// its using directive compiles against a separate assembly.
namespace ESRI.ArcGIS.Controls { public static class ControlsPlaceholder { } }
namespace ESRI.ArcGIS.SystemUI { public static class SystemUIPlaceholder { } }
namespace ESRI.ArcGIS.DataSourcesRaster { public static class DataSourcesRasterPlaceholder { } }
namespace ESRI.ArcGIS.DataSourcesGDB { public static class DataSourcesGDBPlaceholder { } }
namespace ESRI.ArcGIS.DataManagementTools { public static class DataManagementToolsPlaceholder { } }
