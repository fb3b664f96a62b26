// Stand-in for ArcObjects' ESRI.ArcGIS.Framework and ESRI.ArcGIS.ArcMapUI: the application and document
// interfaces that the SNAP add-in's commands receive. The host example implements them.
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Framework
{
    public interface IApplication
    {
        IDocument Document { get; }
        IStatusBar StatusBar { get; }
    }

    public interface IDocument { }

    /// <summary>Marks a menu that can stand on its own in a menu bar.</summary>
    public interface IRootLevelMenu { }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    public interface IMxDocument
    {
        IActiveView ActiveView { get; }
        void UpdateContents();
    }

    /// <summary>Marks the ArcMap application.</summary>
    public interface IMxApplication { }
}
